/*
 * Lists the current user's remark templates and lets the user add, edit, duplicate and delete
 * them. The list loads once, on the page's first appearance. It reloads after a delete, or when an
 * edit page raises SaveConfirmed. Edits and duplicates go to the edit page as clones, so the items
 * shown change only when the list is read again.
 */
using System;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Windows.Input;

namespace evlalin.mobile
{
    //====================================================================================

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RemarkTemplatePage : ContentPage
    {
        /// <summary>
        /// Counts appearances so that Init runs only on the first one; returning from an edit page
        /// does not reload the list from here.
        /// </summary>
        private int m_appearingCount = 0;
        /// <summary>
        /// Holds the last read result, replaced on every ShowTemplates call and bound to the list.
        /// </summary>
        ObservableCollection<eRemarkTemplate> m_templates = null;

        //====================================================================================
        // Properties

        public ICommand DeleteCommand => new Command<eRemarkTemplate>(async (template) => await DeleteTemplate(template));

        /// <summary>
        /// These properties are expression-bodied, so each read builds a new Command instance.
        /// </summary>
        public ICommand EditCommand => new Command<eRemarkTemplate>(async (template) => await EditTemplate(template));

        public ICommand DuplicateCommand => new Command<eRemarkTemplate>(async (template) =>
        {
            eRemarkTemplate copyme = Copy.Clone<eRemarkTemplate>(template);
            // Zeroes the ID so the copy does not carry the source template's key.
            copyme.RemarkTemplateID = 0;
            // The suffix is appended with no space, so "Visit" becomes "Visit(Dup)".
            copyme.TemplateName += "(Dup)";
            await EditTemplate(copyme);
        });

        //====================================================================================

        public RemarkTemplatePage()
        {
            InitializeComponent();
        }

        //====================================================================================
        // Methods

        private async void OnAppearing(object sender, EventArgs e)
        {
            m_appearingCount++;
            try
            {
                if (m_appearingCount == 1)
                {
                    await Init();
                }
            }
            catch (Exception x)
            {
                // Errors from the first load are shown under the page title rather than
                // propagating out of the async void handler.
                await App.ShowMessage(x, Title);
            }
        }

        //--------------------------------------------------------------------------------

        private async Task Init()
        {
            using (new InProgress(this, null))
            {
                await ShowTemplates();
            }
        }

        private async Task ShowTemplates()
        {
            // Reads all columns of the templates whose UserID matches; the {0} placeholder pairs
            // with App.UserID passed last.
            m_templates = await App.Access.Read<eRemarkTemplate>("*", "UserID = {0}", "", App.UserID);
            c_list.ItemsSource = m_templates;
        }

        //--------------------------------------------------------------------------------

        private async void OnAdd(object sender, EventArgs e)
        {
            await Add();
        }

        public async Task Add()
        {
            try
            {
                // Presetting UserID puts the template under the current user, which the list's
                // read filters on.
                eRemarkTemplate new_template = new eRemarkTemplate()
                {
                    UserID = App.UserID
                };

                RemarkTemplateEditPage edit_page = new RemarkTemplateEditPage();
                edit_page.Template = new_template;
                // The handler re-reads the list once the edit page confirms a save.
                edit_page.SaveConfirmed += EditPage_SaveConfirmed;

                await Navigation.PushAsync(edit_page);
            }
            catch (Exception x)
            {
                await App.ShowMessage(x, Title);
            }
        }

        private async void EditPage_SaveConfirmed(object sender, eRemarkTemplate e)
        {
            await ShowTemplates();
        }

        //--------------------------------------------------------------------------------

        private async Task EditTemplate(eRemarkTemplate template)
        {
            try
            {
                RemarkTemplateEditPage edit_page = new RemarkTemplateEditPage();
                // Passes a clone so that unsaved edits never alter the item shown in the list.
                edit_page.Template = Copy.Clone<eRemarkTemplate>(template);
                edit_page.SaveConfirmed += EditPage_SaveConfirmed;

                await Navigation.PushAsync(edit_page);
            }
            catch (Exception x)
            {
                await App.ShowMessage(x, Title);
            }
        }

        //--------------------------------------------------------------------------------

        private async Task DeleteTemplate(eRemarkTemplate template)
        {
            try
            {
                bool confirm = await App.Confirm("Delete this template?", Title);
                // Declining leaves the template and the list untouched.
                if (!confirm) return;

                await App.Access.Delete(template);
                // Re-reads the list so that the deleted row disappears.
                await ShowTemplates();
            }
            catch (Exception x)
            {
                await App.ShowMessage(x, Title);
            }
        }
    }
}
