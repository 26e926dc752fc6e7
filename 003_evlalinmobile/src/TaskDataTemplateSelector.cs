/*
 * Picks each task's template: BusyTemplate when its status is "BUSY", otherwise TaskTemplate.
 */
using Xamarin.Forms;

namespace evlalin.mobile
{
    public class TaskDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate TaskTemplate { get; set; }
        public DataTemplate BusyTemplate { get; set; }
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            var task = (vWorkTaskInfo)item;

            // Exact, case-sensitive match: a status of "busy" or null gets TaskTemplate.
            if (task.Status != "BUSY")
                return TaskTemplate;
            else
                return BusyTemplate;
        }
    }
}
