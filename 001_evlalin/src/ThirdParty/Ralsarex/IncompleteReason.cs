/*
 * Loads the Ralsarex incomplete-reason codes from the database into a static array and looks them
 * up by name, ignoring case. Init must finish before Parse or TryParse runs, because both scan
 * Values, which stays null until then. Instances are built only by Init and convert implicitly to
 * their name.
 */
namespace evlalin.ThirdParty.Ralsarex
{
	public class IncompleteReason
	{
		#region Static stuff

		public static IncompleteReason[] Values;

		public static async System.Threading.Tasks.Task Init( Access access )
		{
			System.Data.DbList< evlalin.eThirdPartyCodes > list = await access.Read< evlalin.eThirdPartyCodes >(
				"*",
				"ThirdPartyName={0} AND CodeType={1}",
				"Code",
				evlalin.ThirdPartyNames.Ralsarex, evlalin.ThirdPartyCodeTypes.IncompleteReason
			);

			System.Collections.Generic.List< IncompleteReason > rc = new System.Collections.Generic.List< IncompleteReason >();
			foreach( evlalin.eThirdPartyCodes code in list )
			{
				var item = new IncompleteReason( code.Code );
				rc.Add( item );
			}
			// The array is replaced as a whole, so calling Init again discards the earlier
			// instances.
			Values = rc.ToArray();
		}

		public static IncompleteReason Parse( string str )
		{
			IncompleteReason rc;
			if ( TryParse( str, out rc ) ) return rc;
			throw new System.ArgumentException( "Could not parse `" + str + "' as valid IncompleteReason.", nameof( str ) );
		}

		public static bool TryParse( string str, out IncompleteReason reason )
		{
			// A null string throws here instead of returning false.
			if ( str == null ) throw new System.ArgumentNullException( nameof( str ) );

			foreach( IncompleteReason item in Values )
			{
				// The first match wins, so of duplicate codes only the earliest is ever returned.
				if ( !item.Name.Equals( str, System.StringComparison.OrdinalIgnoreCase ) ) continue;
				reason = item;
				return true;
			}
			reason = null;
			return false;
		}

		public static implicit operator string ( IncompleteReason reason )
		{
			// A null reason converts to a null string instead of throwing.
			return reason?.Name;
		}

		#endregion

		#region types and such

		private IncompleteReason( string name )
		{
			Name = name;
		}

		public string Name { get; }

		public override string ToString()
		{
			return Name;
		}

		#endregion 
	}
}
