using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evlalin.mobile;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class BasicDialogPage : DialogPage
{
    /// <summary>
    /// Counts how often the page has appeared, so the one-time setup in Init runs only on the first
    /// appearance.
    /// </summary>
    int m_appearingCount;

    public BasicDialogPage()
    {   InitializeComponent();
    }



    /// <summary>
    /// Any exception from Init is caught here and shown with the page title, so it does not escape
    /// this async void handler.
    /// </summary>
    private async void OnAppearing(object sender, EventArgs e)
    {   try
        { 
            m_appearingCount++;
            if(m_appearingCount == 1)
            {   await Init();
            }
        }
        catch(Exception ex)
        {   await App.ShowMessage(ex, Title);
        }
    }


    
    private async Task Init()
    {   await Task.CompletedTask;

        using(new InProgress(this, null))
        {
        }
    }



    /// <summary>
    /// Ends the dialog with false; OnOK below passes true.
    /// </summary>
    async void OnCancel(object sender, EventArgs e)
    {   await EndDialog(false);
    }



    async void OnOK(object sender, EventArgs e)
    {   await EndDialog(true);
    }


}
