/*
 * Wraps the Acr.UserDialogs loading indicator in a disposable object: constructing it shows the
 * indicator, and disposing it hides it.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace evlalin.mobile
{
    public class InProgress : IDisposable
    {
        private Page m_page;
        private Grid m_rootGrid;
        private InProgressView m_inProgressView;

        public InProgress(Page page = null, String prompt = null)
        {
            Acr.UserDialogs.UserDialogs.Instance.ShowLoading(prompt);
        }

        public void Dispose()
        {
            // Pairs with the constructor's ShowLoading call, so ending a using block hides the
            // indicator.
            Acr.UserDialogs.UserDialogs.Instance.HideLoading();
        }
    }
}
