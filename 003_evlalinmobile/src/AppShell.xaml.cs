/*
 * Adds app-wide navigation rules to the Shell. It registers the password-change route, shows or
 * hides the login flyout entry, decides what the hardware back button does, and checks pops from
 * parts and remark pages before they happen. Both the logout confirmation and the logout menu go
 * through GoToLoginPage. OnNavigating takes a deferral so a pop waits for async checks. Each
 * branch that takes a deferral completes it, and it cancels the pop first whenever it opens a
 * dialog instead.
 */
using Acr.UserDialogs;
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
//==============================================================================
namespace evlalin.mobile
{
  //--------------------------------------------------------------------
  public partial class AppShell : Shell
  {
    //-----------------------------------
    public AppShell()
    {
      InitializeComponent();
      // The relative "ChangePassword" route must be registered here for OnChangePassword's
      // GoToAsync call to resolve.
      Routing.RegisterRoute("ChangePassword", typeof(ChangePasswordPage));
    }
    //---------------------------------------
    public void RemoveLoginEntgry()
    {
      c_loginEntry.IsVisible = false;
    }
    //-------------------------------
    public void AddLoginEntry()
    {
      c_loginEntry.IsVisible = true;
    }
    //------------------------------------------------------------------------------------------
    async void OnChangePassword(object sender, EventArgs e)
    {
      Shell.Current.FlyoutIsPresented = false;
      await Shell.Current.GoToAsync("ChangePassword");
    }
    //--------------------------------------------
    protected override bool OnBackButtonPressed()
    {
      // Back presses are handled in this order: close an open flyout, block back on
      // DefectiveInfoPage, pop pushed pages, leave the Login root to the base handler, offer
      // logout from WorkOrders, and otherwise return to WorkOrders.
      if (FlyoutIsPresented)
      {
        FlyoutIsPresented = false;
        return true;
      }
      // Returning true consumes the press, so DefectiveInfoPage cannot be left with the back
      // button.
      if (Navigation.NavigationStack.Count > 0 && Navigation.NavigationStack[Navigation.NavigationStack.Count - 1] is DefectiveInfoPage)
        return true;

      if (Navigation.NavigationStack.Count > 1)
        return base.OnBackButtonPressed();

      if (CurrentItem.Route == "Login")
        return base.OnBackButtonPressed();

      if (CurrentItem.Route == "WorkOrders")
      {
        // The override must return synchronously, so the confirmation is queued on the main thread
        // while true is returned at once.
        Device.BeginInvokeOnMainThread(async () =>
        {
          var answer = await App.Confirm("Do you want to logout?", "LANSARA Mobile");
          if (answer)
            await GoToLoginPage();
        });
        return true;
      }

      GoToAsync("//WorkOrders");
      return true;
    }
    //-------------------------------------------------------------
    protected override async void OnNavigating(ShellNavigatingEventArgs args)
    {
      base.OnNavigating(args);

      // Only pops are intercepted; pushes and other route changes pass through unchanged.
      if (args.Source == ShellNavigationSource.PopToRoot || args.Source == ShellNavigationSource.Pop)
      {
        ShellNavigatingDeferral token = null;
        var page = Navigation.TopPage();
        if (page is ConsumePartsPage || page is WorkTaskPartsPage)
        {
          // The deferral holds the pop until the accessory check finishes.
          token = args.GetDeferral();

          AccessoryPage accessoryPage = new AccessoryPage()
          {
            WorkOrderID = ConsumePartsPage.LastWorkOrderID,
            LineNumber = ConsumePartsPage.LastLineNumber
          };
          if (!await accessoryPage.HasAccessoryAlready())
          {
            if (await App.Confirm("Have you used any accessory?", "LANSARA Mobile"))
            {
              // Cancelling before completing the deferral drops the pop. The accessory dialog then
              // opens over the current page, and the part list is refreshed afterwards.
              args.Cancel();
              token.Complete();
              await Navigation.PushDialogAsync(accessoryPage);
              var consumePage = page as ConsumePartsPage;
              if (consumePage != null)
                await consumePage.RefreshPartList();
              else
              {
                var wtabPage = page as WorkTaskPartsPage;
                // On a WorkTaskPartsPage, the first child is the ConsumePartsPage whose list is
                // refreshed.
                await (wtabPage.Children[0] as ConsumePartsPage).RefreshPartList();
              }
            }
            else
              token.Complete();
          }
          else
            token.Complete();
        }
        else if (page is RemarkPage)
        {
          token = args.GetDeferral();

          RemarkPage remarkPage = page as RemarkPage;
          int woID = remarkPage.WorkOrderID;
          bool needToSetEta = false;
          // The InProgress scope covers only the ETA query, so it ends before any dialog appears.
          using (InProgress handler = new InProgress(remarkPage, null))
          {
            needToSetEta = await OrderHandler.NeedToSetEta(woID);
          }
          if (needToSetEta)
          {
            // Only the first work task of the order is used. If there is none, the pop continues.
            var worktask = (await (App.Access as Access).Read<vWorkTaskInfo>("*", "WorkOrderID = {0}", "", woID)).FirstOrDefault();
            if (worktask != null)
            {
              args.Cancel();
              token.Complete();
              OrderHandler orderHandler = new OrderHandler(worktask, remarkPage);
              bool ok = await orderHandler.SetETA();
              if (ok)
              {
                WorkTasksPage.FreshStart = true;
                await App.ShowMessage("ETA Changed", "LANSARA Mobile");
              }
            }
            else
              token.Complete();
          }
          else
            token.Complete();
        }
      }
    }

    async void OnLogout(object sender, EventArgs e)
    {
      Shell.Current.FlyoutIsPresented = false;
      await GoToLoginPage();
    }
    /// <summary>
    /// Clears the user ID and restores the login flyout entry, then jumps to the absolute Login
    /// route, which replaces the current navigation stack.
    /// </summary>
    async Task GoToLoginPage()
    {
      // Nobody is signed in any more, so the location service reports no one's location.
      App.UserID = 0;
      AddLoginEntry();
      await Shell.Current.GoToAsync("//Login");
    }
	}
}
