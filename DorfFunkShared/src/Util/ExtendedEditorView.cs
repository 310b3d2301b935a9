using System;
using Xamarin.Forms;

namespace DorfFunkShared.Util
{
    /// <summary>
    ///     View around an ExtendedEditor, for pages that place the editor in XAML or layout code
    ///     and reach it through Editor. Placeholder, EditorType, MaxHeight and TextChanged go
    ///     straight to the editor.
    /// </summary>
    public class ExtendedEditorView : ContentView
    {
        public ExtendedEditor Editor { get; }

        public string Placeholder
        {
            get => Editor.Placeholder;
            set => Editor.Placeholder = value;
        }

        public EditorType EditorType
        {
            get => Editor.EditorType;
            set => Editor.EditorType = value;
        }

        public double MaxHeight
        {
            get => Editor.MaxHeight;
            set => Editor.MaxHeight = value;
        }

        /// <summary>
        /// The editor's own TextChanged, so handlers added here can be removed from Editor.
        /// </summary>
        public event EventHandler<TextChangedEventArgs> TextChanged
        {
            add => Editor.TextChanged += value;
            remove => Editor.TextChanged -= value;
        }

        public ExtendedEditorView()
        {
            Editor = new ExtendedEditor();
        }

        /// <summary>
        /// The editor styles itself by its EditorType when it gets a parent, so it is put into
        /// this view only once the view itself is placed, after its properties have been set.
        /// </summary>
        protected override void OnParentSet()
        {
            base.OnParentSet();
            if (Parent != null && Content == null)
            {
                Content = Editor;
            }
        }
    }
}
