/*
 * Holds a title, an icon flag, an image source string and a ContentPage, each set once by the
 * constructor and read-only afterwards.
 */
using Xamarin.Forms;

namespace de.bravavex.vellania.dd.SharedUI.More
{
    public class MoreItem
    {
        public string title { get; }
        public bool hasIcon{ get; }
        public string imgSource{get;}
        public ContentPage content{ get; }
        
        public MoreItem(string title,bool hasIcon ,string imgSource,ContentPage content)
        {
            this.title = title;
            this.hasIcon = hasIcon;
            this.content = content;

            // A null imgSource becomes "noIcon", so the property is never null; an empty string
            // passes through unchanged.
            if(imgSource!=null)
            {
              this.imgSource = imgSource;
            }
            else
            {
              this.imgSource = "noIcon";
            }
        }
        
    }
}
