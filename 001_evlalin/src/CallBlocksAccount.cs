/*
 * Adapts the generic AccessObject base to a single eCallBlockAccount record: it supplies the id
 * property, key column name, descriptor prefix and the create, load, unload and save overrides
 * that base class asks for. Loading records the requested id and then copies the matching database
 * row into Header, and creating fills Header with defaults for a new account. CallBlocksAccountId
 * is -1 whenever no account is held, and it is the value every query and header sync reads.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

namespace evlalin
{
    /// <summary>
    /// wraps an eCallBlockAccount
    /// </summary>
    public class CallBlocksAccount : AccessObject<eCallBlockAccount>
    {
        public const string CallBlocksAccountDescriptorPrefix = "CALL-BLOCKS-ACCOUNT";

        /// <summary>
        /// Holds -1 from construction and after UnloadImpl, meaning no account is loaded.
        /// </summary>
        public int CallBlocksAccountId { get; private set; }

        /// <summary>
        /// Routes the base class's generic Id onto CallBlocksAccountId, so both names always read
        /// and write the same value.
        /// </summary>
        public override int Id { get { return CallBlocksAccountId; } protected set { CallBlocksAccountId = value; } }

        public override string IdName { get { return "CallBlockAccountID"; } }

        public override string ResourceDescriptorPrefix => CallBlocksAccountDescriptorPrefix;

        protected override string ObjectName { get { return "Call Blocks Account"; } }

        public CallBlocksAccount(Access access) : base(access) { CallBlocksAccountId = -1; }

        protected override void BindToChangeGroupImpl() { }

        protected override void CreateImpl()
        {
            // On a freshly constructed object this copies -1 into the new header, since nothing
            // has assigned an id yet.
            Header.CallBlockAccountID = CallBlocksAccountId;
            Header.AccountName = "New Call Blocks Account";
            Header.CreatedTime = DateTime.UtcNow;
            Header.CreatingUserID = Access.UserId;
        }

        protected override void UnloadImpl() { CallBlocksAccountId = -1; }

        /// <summary>
        /// Returns a single query group that selects the one row whose key equals id.
        /// </summary>
        protected override Query[][] GetLoadQueries(int id) { return new[] { Query.New<eCallBlockAccount>("WHERE [CallBlockAccountID] = {0}", id) }; }

        protected override async Task LoadImpl(int callBlocksAccountId, DbListGroup listGroup)
        {
            // The id must be stored first because LoadHeaderImpl filters its read by
            // CallBlocksAccountId, not by the parameter.
            CallBlocksAccountId = callBlocksAccountId;

            await LoadHeaderImpl();
        }

        protected override Task SaveImpl(DbListGroup listGroup)
        {
            SaveCustomersImpl(listGroup);
            SaveStoresImpl(listGroup);
            return Task.CompletedTask;
        }

        async Task LoadHeaderImpl()
        {
            // Detaches the current Header from its change group before its members are overwritten
            // by the freshly read row.
            ReleaseFromChangeGroup(Header);

            // load the head
            var head = (await Access.ReadWhere<eCallBlockAccount>("[CallBlockAccountID] = {0}", CallBlocksAccountId))
                .FirstOrFail(new ArgumentException(string.Format("no such Call Blocks Account `{0}'", CallBlocksAccountId)));

            // instantiate the header, if we need one...
            InstantiateHeaderObjectIfNull();

            // ...and copy all the data from the head to the Header
            Copy.CopyMembers(head, Header);
        }

        Task LoadCustomersImpl()
        {
            throw new NotImplementedException();
        }

        Task LoadStoresImpl()
        {
            throw new NotImplementedException();
        }

        async Task AssertHeaderExists(int callBlocksAccountId)
        {
            if ((await Access.ReadWhere<eCallBlockAccount>("[CallBlockAccountID] = {0}", callBlocksAccountId)).Count == 0)
                throw new ArgumentException(string.Format("no such Call Block Account `{0}'.", callBlocksAccountId));
        }

        protected override void SaveHeader(DbListGroup listGroup)
        {
            if (Header == null) return;
            // The header's id and balance are brought into line with this object before the base
            // save writes it.
            if (Header.CallBlockAccountID != CallBlocksAccountId) Header.CallBlockAccountID = CallBlocksAccountId;
            // Balance is read back from Header itself, so once Header exists this comparison finds
            // the two equal.
            if (Header.Balance != Balance) Header.Balance = Balance;
            base.SaveHeader(listGroup);
        }

        void SaveCustomersImpl(DbListGroup listGroup)
        {
        }

        void SaveStoresImpl(DbListGroup listGroup)
        {
        }

        #region custom code

        /// <summary>
        /// Falls back to 0 when no Header is instantiated, for example before a load or create.
        /// </summary>
        public int Balance { get { return Header?.Balance ?? 0; } }

        #endregion
    }
}
