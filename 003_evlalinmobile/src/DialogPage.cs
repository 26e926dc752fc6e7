/*
 * Lets a pushed page hand a boolean outcome back to its caller: EndDialog records it and pops the
 * page, and OnDisappearing completes ResultTask with it, false by default.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace evlalin.mobile
{
    public class DialogPage : ContentPage
    {
        public Task<bool> ResultTask { get { return m_tcs.Task; } }
        
        private bool m_result = false;
        
        protected TaskCompletionSource<bool> m_tcs 
            = new TaskCompletionSource<bool>();
                
        public DialogPage()
        {
            FontImageSource imgSrc = new FontImageSource();
            imgSrc.FontFamily = "MDIconFont";
            imgSrc.Glyph = "\uDB80\uDD5A";      // This is the back icon in Material Design
            imgSrc.Size = 24;
            
            BackButtonBehavior behavior = new BackButtonBehavior();
            behavior.IconOverride = imgSrc;
            
            Shell.SetBackButtonBehavior(this, behavior);
        }

        /// <summary>
        /// Records the value before popping so the disappearance that the pop triggers can report
        /// it.
        /// </summary>
        public async Task EndDialog(bool result)
        {
            m_result = result;
            await Navigation.PopAsync();
        }

        protected override void OnDisappearing()
        {
            var pages = this.Navigation.NavigationStack;
            int pageCount = pages.Count;
            // Completes only while this page is the stack's last entry; a page hidden under a
            // newly pushed one keeps the task pending.
            if (pageCount > 0 
                && pages[pageCount - 1] == this)
            {
                m_tcs.TrySetResult(m_result);
            }
            base.OnDisappearing();
        }
    }
}
