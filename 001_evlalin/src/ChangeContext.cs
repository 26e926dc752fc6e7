/*
 * Ties a ChangeGroup, which tracks edits, to a DbListGroup, which uploads lists, for one primary
 * record. Attach and AttachSingleObject register objects with both. Commit then adds a new
 * change-group record, stamps every tracked change with that record's UID, and uploads everything
 * together.
 */
using System.ComponentModel;
using System.Threading.Tasks;

namespace evlalin
{
    public class ChangeContext
    {
        public ChangeGroup ChangeGroup { get; }
        public DbListGroup ListGroup { get; }
        public string PrimaryTable { get; }
        public int PrimaryID { get; }

        public ChangeContext(Access access, string primaryTable, int primaryID)
        {
            if (access == null) throw new System.ArgumentNullException(nameof(access));
            ChangeGroup = new ChangeGroup();
            ListGroup = new DbListGroup(access);
            PrimaryTable = primaryTable ?? throw new System.ArgumentNullException(nameof(primaryTable));
            PrimaryID = primaryID;
        }

        public Access Access => ListGroup.Access;

        /// <summary>
        /// A single object is wrapped in a one-item list under its type name plus a random suffix,
        /// so repeated attaches of one type get separate list names.
        /// </summary>
        public void AttachSingleObject<T>(T obj, ChangeAction changeAction = ChangeAction.None)
            where T : INotifyPropertyChanged
        {
            switch (changeAction)
            {
                case ChangeAction.Added:
                case ChangeAction.None:
                    ChangeGroup.AttachSingleObject(obj, changeAction);
                    var singlet = new DbList<T> { obj };
                    if (changeAction != ChangeAction.Added)
                    {
                        // With None, the object is accepted as its starting state. With Added, it
                        // is left pending so the upload treats it as new.
                        singlet.AcceptChange(obj);
                    }
                    ListGroup.Add($"{typeof(T).Name}-{RandomTools.GetNiceString(10)}", singlet);
                    break;
                default:
                    throw new System.ArgumentException("Only `ChangeAction.None' and `ChangeAction.Added' are acceptable values for `changeAction'.", nameof(changeAction));
            }
        }

        public void Attach<T>(DbList<T> list)
            where T : INotifyPropertyChanged
        {
            ChangeGroup.Attach<DbList<T>, T>(list);
            ListGroup.Add(list);
        }

        /// <summary>
        /// The UID is captured while building the group record so that every change and change
        /// property can be stamped with the same value.
        /// </summary>
        public async Task Commit()
        {
            string changeGroupUid;
            ListGroup.Add(new DbList<eChangeGroup>
            {
                new eChangeGroup
                {
                    ChangeGroupUID = changeGroupUid = TemporalGuidTools.CreateUID(),
                    PrimaryID = PrimaryID,
                    PrimaryTable = PrimaryTable,
                    Time = System.DateTime.UtcNow,
                    UserID = Access.UserId,
                },
            });
            // GetChanges runs only after the group record exists, so the UID can be applied before
            // the change lists are added for upload.
            var (changes, changeProperties) = ChangeGroup.GetChanges();
            foreach (var change in changes)
            {
                change.ChangeGroupUID = changeGroupUid;
            }
            foreach (var changeProperty in changeProperties)
            {
                changeProperty.ChangeGroupUID = changeGroupUid;
            }
            ListGroup.Add(changes);
            ListGroup.Add(changeProperties);
            await ListGroup.Upload();
        }
    }
}
