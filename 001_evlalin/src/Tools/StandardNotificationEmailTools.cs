/*
 * Builds the HTML body and subject text for each work order progress notification and writes them
 * as notification template rows, one per progress name. It also creates customer portal
 * notification records for a work order or a store. InsertTemplate drives the template path: for
 * each progress value it calls SetSubject and ConvertEmailHTML. ConvertEmailHTML loads an embedded
 * HTML resource and fills its {BasicContent} and {Info} markers from GetBasicContent and
 * GetEmailInfoByProgress. The remaining brace tokens, such as {work order id}, are left untouched
 * by this class.
 */
using System;
using System.Linq;
using System.Net.Mail;
using System.Net.Mime;
using System.Reflection;
using evlalin.WorkOrders;
using System.Threading.Tasks;   

namespace evlalin.Tools
{
	public class StandardNotificationEmailTools
	{
		public string ConvertEmailHTML(WorkOrderProgress progress)
		{
			Assembly asm = typeof(evlalin.AppContext).GetTypeInfo().Assembly;
			// The enum's zero value selects the new order resource; every other progress value
			// shares the standard one. Both resources are read from the assembly that defines
			// AppContext.
			string content = (progress == 0) ? asm.ReadText("evlalin.Resources.StandardNotification_neworder.html") : asm.ReadText("evlalin.Resources.StandardNotification.html");
			content = content.Replace("{BasicContent}", this.GetBasicContent());
			content = content.Replace("{Info}", this.GetEmailInfoByProgress(progress));
			return content;
		}
		private string SetSubject(WorkOrderProgress progress)
		{
			// The same subject text is returned for every progress value, placeholders included.
			return "AM/PM WO: {WorkOrderID} - {store name}, {city}";
		}
		private string GetBasicContent()
		{
			// This verbatim interpolated string has no holes, so each doubled brace becomes a
			// single brace and the result holds literal tokens like {store name} and a {Remarks
			// ... } block.
			var layout = $@"<br> SYLATEC Work Order Number   :  {{work order id}} <br/>
                    Document                 :  {{primary reference number}} <br/>
                    Current Status           :  {{status}} <br/>
                    <br/>
                    Customer Name  : {{store name}} <br/>
                    Address        : {{address}} <br/>
                    City           : {{city}} <br/>
                    Province       : {{province}} <br/>
                    Contact        : {{contact name}} <br/>
                    Phone          : {{contact phone number}} <br/>
                    --------------------------------------------------------------------------------------------------<br/>
                    <div>
                    <b>Remark </b><br/>
                    {{Remarks
                    {{user}} <small>({{time}})</small>:   
                    {{content}}<br/>
                    }}
                    </div>";
			return layout;
		}
		private string GetEmailInfoByProgress(WorkOrderProgress progress)
		{
			// Content starts empty, so the cases that use += produce the same text as those that
			// use =.
			string content = "";

			switch (progress)
			{
				case WorkOrderProgress.NewTaskCreated:
					content = "New task created";
					break;
				case WorkOrderProgress.TechAssigned:
					content = "Technician assigned";
					break;
				case WorkOrderProgress.TechDispatched:
					content += "Technician dispatched";
					break;
				case WorkOrderProgress.TechArrivedOnSite:
					content = "Technician arrived on site";
					break;
				case WorkOrderProgress.TaskFinished:
					content = "Task finished";
					break;
				case WorkOrderProgress.TaskCanceled:
					content = "Task canceled";
					break;
				case WorkOrderProgress.TaskETAChanged:
					content = "Task ETA has been changed";
					break;
				case WorkOrderProgress.NewRemark:
					content = "New remark has been added";
					break;
				case WorkOrderProgress.EquipmentShipped:
					content += " equipment has been shipped";
					break;
				case WorkOrderProgress.EquipmentArrived:
					content = " equipment has been arrived";
					break;
				// New order, closed and canceled add no heading, leaving only the BasicInfo block;
				// any value not listed, such as OrderBilled, gets " has new update".
				case WorkOrderProgress.NewOrder:
					break;
				case WorkOrderProgress.OrderClosed:
					break;
				case WorkOrderProgress.OrderCanceled:
					break;
				default:
					content += " has new update";
					break;
			}
			content += BasicInfo();
			return content;
		}
		public string BasicInfo()
		{
			// Uses the same literal-token approach as GetBasicContent and adds a technician and
			// timing section and a {Lines ... } block; tokens such as {lastline {technician}} nest
			// one token inside another.
			var layout = $@"<br><br><b>Work order info</b><br/>
                    SYLATEC Work Order Number   :  {{work order id}} <br/>
                    Document                 :  {{primary reference number}} <br/>
                    Current Status           :  {{status}} <br/>
                    <br/>
                    Customer Name  : {{store name}} <br/>
                    Address        : {{address}} <br/>
                    City           : {{city}} <br/>
                    Province       : {{province}} <br/>
                    Contact        : {{contact name}} <br/>
                    Phone          : {{contact phone number}} <br/>
                    <br/>
                    Tech           : {{lastline {{technician}}}}
                    <br/>
                    Date Enter     : {{created time}}<br/>
                    Time Dispatch  : {{lastline {{dispatch time}}}}<br/>
                    Time Arrive    : {{lastline {{arrival time}}}}<br/>
                    Time Complete  : {{lastline {{completed time}}}}<br/>
                    --------------------------------------------------------------------------------------------------<br/>
                    <div>
                    <b>Remark </b><br/>
                    {{Remarks
                    {{user}} <small>({{time}})</small>:   
                    {{content}}<br/>
                    }}
                    </div>
                    --------------------------------------------------------------------------------------------------<br/>
                    {{Lines
                    Task           : {{number}}<br/>
                    Tech           : {{technician}}<br/>
                    Date Dispatch  : {{dispatch time}}<br/>
                    Time Arrivied  : {{arrival time}}<br/>
                    Date Complete  : {{completed time}}<br/>
                    Return travel  : {{returntravel}}<br/><br/>
                    }}";
			return layout;
		}
		public async Task InsertTemplate(Access access)
		{
			foreach (WorkOrderProgress progress in Enum.GetValues(typeof(WorkOrderProgress)))
			{
				// OrderBilled gets no template, so a row for it is neither updated nor created
				// here.
				if (WorkOrderProgress.OrderBilled == progress) { continue; }

				// Templates are keyed only by the progress name in [Action]; renaming an enum
				// member leaves the old row in place and inserts a new one on the next run.
				var template = (await access.Read<eNotificationTemplate>("*", " [Action] = {0}", "", progress.ToString())).FirstOrDefault();
				//if template is available then update it else insert a new 
				if (template != null)
				{
					template.Subject = this.SetSubject(progress);
					template.EmailContent = this.ConvertEmailHTML(progress);
					await access.Update(template);
				}
				else
				{
					var notificationTemplate = new eNotificationTemplate();
					// A new ID is requested before each insert; an existing template keeps its ID
					// when it is updated.
					notificationTemplate.NotificationTemplateID = (int)await access.CreateID("NotificationTemplateID");
					notificationTemplate.Action = progress.ToString();
					notificationTemplate.Subject = this.SetSubject(progress);
					notificationTemplate.EmailContent = this.ConvertEmailHTML(progress);
					await access.Insert(notificationTemplate);
				}
			}

		}
		public async Task CreateWorkOrderAllNotification(Access access, int woOrderID, string email)
		{
			var notification = new eNotificationCustomerPortal();
			notification.NotificationCustomerPortalID = (int)await access.CreateID("NotificationCustomerPortalID");
			notification.WorkOrderID = woOrderID;
			// StoreID is 0 here, and WorkOrderID is 0 in CreateStoreNotification; otherwise the
			// two methods build identical records.
			notification.StoreID = 0;
			notification.ActionList = CustomerNotificationActionList._ACTIONLIST;
			notification.Email = email;
			await access.Insert(notification);
		}

		public async Task CreateStoreNotification(Access access, int storeid, string email)
		{
			var notification = new eNotificationCustomerPortal();
			notification.NotificationCustomerPortalID = (int)await access.CreateID("NotificationCustomerPortalID");
			notification.WorkOrderID = 0;
			notification.StoreID = storeid;
			notification.ActionList = CustomerNotificationActionList._ACTIONLIST;
			notification.Email = email;
			await access.Insert(notification);
		}
	}
}
