// Stands in for ZXing.Net.Mobile.Forms.ZXingDefaultOverlay: the text above and below the camera
// picture and the flash button.
using System.Windows.Input;
using Xamarin.Forms;

namespace ZXing.Net.Mobile.Forms
{
    /// <summary>
    /// Lays a top label, a bottom label and a flash button, hidden at first, over one another in a
    /// grid; each property reads and writes one of them.
    /// </summary>
    public class ZXingDefaultOverlay : Grid
    {
        private readonly Label m_topText = new Label { HorizontalTextAlignment = TextAlignment.Center, VerticalOptions = LayoutOptions.Start };
        private readonly Label m_bottomText = new Label { HorizontalTextAlignment = TextAlignment.Center, VerticalOptions = LayoutOptions.End };
        private readonly Button m_flash = new Button { Text = "Flash", IsVisible = false, HorizontalOptions = LayoutOptions.End, VerticalOptions = LayoutOptions.Start };

        public ZXingDefaultOverlay()
        {
            Children.Add(m_topText);
            Children.Add(m_bottomText);
            Children.Add(m_flash);
        }

        public string TopText
        {
            get { return m_topText.Text; }
            set { m_topText.Text = value; }
        }

        public string BottomText
        {
            get { return m_bottomText.Text; }
            set { m_bottomText.Text = value; }
        }

        public bool ShowFlashButton
        {
            get { return m_flash.IsVisible; }
            set { m_flash.IsVisible = value; }
        }

        public ICommand FlashCommand
        {
            get { return m_flash.Command; }
            set { m_flash.Command = value; }
        }
    }
}
