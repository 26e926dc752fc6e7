/*
 * Holds screen helpers: one looks up a stock item from scanned or typed text, the others download
 * a work-order attachment or a report into the app cache directory and open it with the platform
 * launcher. The downloads run inside an InProgress scope, and any exception is shown through
 * App.ShowMessage instead of being rethrown.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using System.IO;

using Xamarin.Essentials;
using Xamarin.Forms;

namespace evlalin.mobile
{
    public class UIHelper
    {
        INavigation m_navigaion;

        public UIHelper(INavigation navigation) { m_navigaion = navigation; }

        /// <summary>
        /// Returns the matched item and its serial number, or (null, "") when the input is empty,
        /// nothing matches, or the picker dialog returns false.
        /// </summary>
        public async Task<(eStockItem,string)> FindPart(string val)
        {
            // Normalize...
            if (string.IsNullOrEmpty(val)) return (null,"");
            // Non-numeric text leaves itemNo at 0, so only the serial is matched; "123" matches
            // serial '123' or StockItemID 123, while "0" matches by serial alone.
            int.TryParse(val, out var itemNo);
            // Doubling single quotes keeps a value such as AB'1 inside the quoted literal of the
            // filter.
            var filter = $"SerialNumber = '{val.Replace("'", "''")}'";
            if (itemNo != 0)
                filter += $" or StockItemID = {itemNo}";

            // Try access...
            var list = await ((Access)App.Access).Read<vItemInventoryDetail>("StockItemID, ItemName, PartNumber, Serialized, SerialNumber", filter, "ItemName, SerialNumber");

            if (list.Count == 0) return (null,"");

            // Several rows can come back, for example one serial match plus a different item whose
            // ID equals the number.
            if (list.Count > 1) // Multiple Parts/Items found... Ask the user to pick one
            {
                var selectDlg = new ConfirmPartsPage();
                selectDlg.Items = list;
                if (await m_navigaion.PushDialogAsync(selectDlg))
                    return (selectDlg.SelectedItem, selectDlg.SerialNumber);
                else
                    return (null,"");
            }

            // Create the stockitem...
            var stockitem = new eStockItem();
            // The view row's members are copied onto a new eStockItem, because the caller receives
            // an eStockItem rather than the view row.
            Copy.CopyMembers(list[0], stockitem);

            return (stockitem, list[0].SerialNumber);
        }

        public static async Task ViewDocument(vWorkOrderRemark remark)
        {
            #region Download the document...
            try
            {
                using (new InProgress())
                {
                    // Attachment stored in azure storage...
                    string fileName = Path.GetFileName(remark.FileName ?? "");
                    // Path.GetFileName drops any directory part of the stored name, so the file
                    // can only land directly in the cache directory.
                    if (string.IsNullOrEmpty(fileName) || fileName == "." || fileName == "..")
                        throw new InvalidOperationException("The attachment has no usable file name.");
                    // The blob is addressed by the remark ID alone; the file name only decides the
                    // local copy's name and extension.
                    string blobPath = $"crc2/attachments/workorderremarks/{remark.WorkOrderRemarkID}";

                    // Save the file to a local path
                    var localPath = Path.Combine(Xamarin.Essentials.FileSystem.CacheDirectory, fileName);

                    // read from the azure blob...
                    var access = (HttpAccess)App.Access;
                    // File.Create overwrites an earlier cached copy with the same name.
                    using (var stream = await access.DownloadFileFromStorage(blobPath))
                    using (FileStream fileStream = File.Create(localPath))
                        await stream.CopyToAsync(fileStream);

                    await Xamarin.Essentials.Launcher.OpenAsync(new OpenFileRequest { File = new ReadOnlyFile(localPath) });
                }
            }
            catch (Exception ex) { await App.ShowMessage(ex, "View Document"); }
            #endregion
        }

        public static async Task ViewReport(string reportName, Dictionary<string,object> parameters)
        {
            await ViewReport(new[] { reportName }, parameters);
        }

        public static async Task ViewReport(string[] reportNames, Dictionary<string, object> parameters)
        {
            try
            {
                using (new InProgress())
                {
                    #region Download the report...
                    // Get the report...
                    string rptLocalName = reportNames[0] + ".pdf";
                    // Only the first report name names the local PDF; an empty array throws here
                    // and the error is shown as a message.
                    string rptLocalPath = Path.Combine(Xamarin.Essentials.FileSystem.CacheDirectory, rptLocalName);
                    using (var rptStream = await App.Access.GetReportsAsync(reportNames, parameters))
                    using (FileStream fileStream = File.Create(rptLocalPath))
                        await rptStream.CopyToAsync(fileStream);

                    // Display the report...
                    await Xamarin.Essentials.Launcher.OpenAsync(new OpenFileRequest { File = new ReadOnlyFile(rptLocalPath) });
                    #endregion
                }
            }
            catch (Exception ex) { await App.ShowMessage(ex, "View Report"); }
        }
    }
}
