/*
 * Resource dictionary whose entries live in its paired XAML markup, compiled at build time and
 * loaded when an instance is constructed.
 */
using System.Diagnostics.CodeAnalysis;
using de.bravavex.vellania.dd.SharedUI.Renderer.CustomEntry;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace de.bravavex.vellania.dd.SharedUI
{
    [SuppressMessage("ReSharper", "UnusedMember.Global")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SharedResourceDictionary : ResourceDictionary
    {
        /// <summary>
        /// Public constructor
        /// </summary>
        public SharedResourceDictionary()
        {
            // Loads the XAML-defined resources into this dictionary; without this call the
            // instance would be empty.
            InitializeComponent();
        }
    }
}
