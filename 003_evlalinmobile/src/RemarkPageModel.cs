/*
 * Backs a remark page for one work order. GetRemarks loads the order's remarks, and the bound
 * fields hold the remark being written. PostRemark updates the stored row when EditingRemark is
 * set and otherwise inserts a new remark; Clear resets the form. Set WorkOrderID before loading or
 * posting.
 */
using System;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using System.Linq;



namespace evlalin.mobile
{
	public class RemarkPageModel : BaseModel
	{
		public int WorkOrderID { get; set; }

		public vWorkOrderRemark EditingRemark { get; set; }

		public ObservableCollection<vWorkOrderRemark> Remarks { get; set; }

		private string m_cotent = "";
		private string m_fileName = "";

		public string Content
		{
			get { return m_cotent; }
			set
			{
				m_cotent = value;
				NotifyPropertyChanged("Content");
			}
		}
		public string FileName
		{
			get { return m_fileName; }
			set
			{
				m_fileName = value;
				NotifyPropertyChanged("FileName");
			}
		}
		private bool m_isInternal = false;
		public bool IsInternal
		{
			get { return m_isInternal; }
			set
			{
				m_isInternal = value;
				NotifyPropertyChanged("IsInternal");
			}
		}
		private bool m_managerReviewRequested = false;
		public bool ManagerReviewRequested
		{
			get { return m_managerReviewRequested; }
			set
			{
				m_managerReviewRequested = value;
				NotifyPropertyChanged("ManagerReviewRequested");
			}
		}
		private bool m_isImportant = false;
		public bool IsImportant
		{
			get { return m_isImportant; }
			set
			{
				m_isImportant = value;
				NotifyPropertyChanged("IsImportant");
			}
		}

		public RemarkPageModel()
		{
			Remarks = new ObservableCollection<vWorkOrderRemark>();
		}

		public async Task GetRemarks()
		{
			var filter = "WorkOrderID = {0}";
			// Third-party users don't see internal remarks; remarks whose type is null are still
			// shown.
			if (App.IsThirdParty)
			{
				filter = filter.AddFilter($"(RemarkType is null or RemarkType <> '{WorkOrderRemarkType.Internal}')");
			}

			// Rows come ordered by WorkOrderRemarkID, with WorkOrderID filling the {0}
			// placeholder.
			Remarks = await App.Access.Read<vWorkOrderRemark>("*", filter, "WorkOrderRemarkID", WorkOrderID);

			foreach (var remark in Remarks)
			{
				// A remark whose user name is null or empty is shown as "System".
				if (string.IsNullOrEmpty(remark.UserName))
					remark.UserName = "System";
			}
		}

		public async Task<vWorkOrderRemark> PostRemark()
		{
			var type = IsInternal ? WorkOrderRemarkType.Internal : WorkOrderRemarkType.External;
			// Edit path: it rereads the stored row by work order and remark ID, writes the form
			// fields to it, then copies them onto EditingRemark so the listed item updates without
			// a reload.
			if (EditingRemark != null)
			{
				var remarks = await App.Access.Read<eWorkOrderRemark>("*", "WorkOrderID = {0} and WorkOrderRemarkID = {1}", "", EditingRemark.WorkOrderID, EditingRemark.WorkOrderRemarkID);
				var remark = remarks.FirstOrDefault();
				// Throws if no stored row matches.
				if (remark == null)
					throw new AppException("Cannot find remark");

				remark.Content = Content;
				remark.RemarkType = type.ToString();
				remark.ManagerReviewRequested = ManagerReviewRequested;
				remark.IsImportant = IsImportant;
				await App.Access.Update<eWorkOrderRemark>(remark);

				EditingRemark.Content = remark.Content;
				EditingRemark.RemarkType = remark.RemarkType;
				EditingRemark.ManagerReviewRequested = remark.ManagerReviewRequested;

				return EditingRemark;
			}

			// Insert path. FileName is sent only here; the edit path leaves the stored file as it
			// is.
			var result = await App.Access.QuickWorkOrderRemarkInsert(
				WorkOrderID
				, (string)type
				, Content
				, FileName
				, ManagerReviewRequested
				, IsImportant
			);

			var vRemark = new vWorkOrderRemark();
			// The insert result's members are copied into a view row, which is given the current
			// user's name and appended to Remarks.
			Copy.CopyMembers(result, vRemark);
			vRemark.UserName = App.UserName;
			Remarks.Add(vRemark);

			return vRemark;
		}

		public void Clear()
		{
			// Also resets EditingRemark to null, so the next post inserts instead of editing.
			Content = "";
			FileName = "";
			IsInternal = false;
			ManagerReviewRequested = false;
			IsImportant = false;
			EditingRemark = null;
		}
	}
}
