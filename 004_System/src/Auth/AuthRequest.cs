/*
 * Stores every request field as text in one name-keyed dictionary. Each typed property setter
 * passes its value to SetElementValue, which saves value.ToString() under the property's name, and
 * each getter reads it back through GetElementValue<T>, which parses that text into the declared
 * type. An unset field therefore reads as "" for strings and as the type's default (0, false, the
 * zero enum value) otherwise. All properties are virtual, so a derived request can replace any
 * field, and ToCent turns an amount into a whole-cent string.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Auth
{
	public class AuthRequest
	{
		/// <summary>
		/// Keys are the exact property names with the default string comparer, so they are
		/// case-sensitive.
		/// </summary>
		Dictionary<String, String> Buffer { get; set; }

		public AuthRequest()
		{
			Buffer = new Dictionary<string, string>();
		}





		/// <summary>
		/// Returns an empty string unless a derived request overrides it.
		/// </summary>
		public virtual string GetLogText()
		{
			return "";
		}

		/// <summary>
		/// Enum types are parsed by name with Enum.Parse, which accepts the member name that
		/// ToString stored. Other types go through Convert.ChangeType, so stored text that does not
		/// parse as T, such as "abc" read as decimal, throws instead of returning a default.
		/// </summary>
		public T GetElementValue<T>(String name)
		{
			Type itemtype = typeof(T);

			object tempValue;
			// Only a missing key yields a default. A missing string field reads as "", not null,
			// so a string property set to null and read back gives "".
			if (Buffer.ContainsKey(name))
				if (itemtype.GetTypeInfo().IsEnum)
					tempValue = Enum.Parse(itemtype, Buffer[name]);
				else
					tempValue = Convert.ChangeType(Buffer[name], typeof(T));
			else
				if (typeof(T).ToString() == typeof(String).ToString())
					tempValue = "";
				else
					tempValue = default(T);

			return (T)tempValue;
		}

		/// <summary>
		/// Replaces any earlier entry, so only the last value set is kept; e.g. IsWIC = true stores
		/// "True", which Convert.ChangeType reads back as true.
		/// </summary>
		public void SetElementValue(String name, Object value)
		{
			// Removing first lets the Add below succeed, since Dictionary.Add throws on a
			// duplicate key.
			if (Buffer.ContainsKey(name)) Buffer.Remove(name);

			// Values are kept by ToString; a null value leaves the field cleared.
			if (value == null) return;
			Buffer.Add(name, value.ToString());

			return;
		}

		/// <summary>
		/// Every property below uses its own name as the buffer key for both get and set, and its
		/// declared type decides how GetElementValue parses the stored text.
		/// </summary>
		public virtual decimal FoodstampApplicableAmount
		{
			get { return this.GetElementValue<decimal>("FoodstampApplicableAmount"); }
			set { this.SetElementValue("FoodstampApplicableAmount", value); }
		}
		public virtual bool IsWIC
		{
			get { return this.GetElementValue<bool>("IsWIC"); }
			set { this.SetElementValue("IsWIC", value); }
		}
		public virtual string EBTVoucherAuthorizationCode
		{
			get { return this.GetElementValue<string>("EBTVoucherAuthorizationCode"); }
			set { this.SetElementValue("EBTVoucherAuthorizationCode", value); }
		}
		public virtual string EBTVoucherNumber
		{
			get { return this.GetElementValue<string>("EBTVoucherNumber"); }
			set { this.SetElementValue("EBTVoucherNumber", value); }
		}

		/// <summary>
		/// Enum-typed fields such as Code, CardType and AuthChannel are stored as member names and
		/// parsed back with Enum.Parse.
		/// </summary>
		public virtual AuthCode Code
		{
			get { return this.GetElementValue<AuthCode>("Code"); }
			set { this.SetElementValue("Code", value); }
		}

		public virtual CardType CardType
		{
			get { return this.GetElementValue<CardType>("CardType"); }
			set { this.SetElementValue("CardType", value); }
		}

		public virtual string CardNumber
		{
			get { return this.GetElementValue<string>("CardNumber"); }
			set { this.SetElementValue("CardNumber", value); }
		}

		public virtual decimal AuthAmount
		{
			get { return this.GetElementValue<decimal>("AuthAmount"); }
			set { this.SetElementValue("AuthAmount", value); }
		}

		public virtual bool USDebitMode
		{
			get { return this.GetElementValue<bool>("USDebitMode"); }
			set { this.SetElementValue("USDebitMode", value); }
		}

		public virtual bool GiftCardMode
		{
			get { return this.GetElementValue<bool>("GiftCardMode"); }
			set { this.SetElementValue("GiftCardMode", value); }
		}

		public virtual bool PromptTips
		{
			get { return this.GetElementValue<bool>("PromptTips"); }
			set { this.SetElementValue("PromptTips", value); }
		}

		public virtual bool PrintTipLine
		{
			get { return this.GetElementValue<bool>("PrintTipLine"); }
			set { this.SetElementValue("PrintTipLine", value); }
		}

		public virtual bool AllowManualEntry
		{
			get { return this.GetElementValue<bool>("AllowManualEntry"); }
			set { this.SetElementValue("AllowManualEntry", value); }
		}

		public virtual bool RequireManualEntry
		{
			get { return this.GetElementValue<bool>("RequireManualEntry"); }
			set { this.SetElementValue("RequireManualEntry", value); }
		}

		public virtual bool IsAssistedTorsaTor
		{
			get { return this.GetElementValue<bool>("IsAssistedTorsaTor"); }
			set { this.SetElementValue("IsAssistedTorsaTor", value); }
		}

		public virtual String OriginalRefNumber
		{
			get { return this.GetElementValue<string>("OriginalRefNumber"); }
			set { this.SetElementValue("OriginalRefNumber", value); }
		}

		public virtual String OriginalTransNumber
		{
			get { return this.GetElementValue<string>("OriginalTransNumber"); }
			set { this.SetElementValue("OriginalTransNumber", value); }
		}

		public virtual String POSInvoiceNumber
		{
			get { return this.GetElementValue<string>("POSInvoiceNumber"); }
			set { this.SetElementValue("POSInvoiceNumber", value); }
		}

		public virtual String TerminalID
		{
			get { return this.GetElementValue<string>("TerminalID"); }
			set { this.SetElementValue("TerminalID", value); }
		}

		public virtual String MerchantID
		{
			get { return this.GetElementValue<string>("MerchantID"); }
			set { this.SetElementValue("MerchantID", value); }
		}

		public virtual String OriginalApprovalCode
		{
			get { return this.GetElementValue<string>("OriginalApprovalCode"); }
			set { this.SetElementValue("OriginalApprovalCode", value); }
		}

		/// <summary>
		/// Multiplies by 100 and formats with no decimal places; e.g. 12.34 becomes "1234", and a
		/// fraction of a cent is rounded by the "F0" format.
		/// </summary>
		static public String ToCent(decimal amount)
		{
			return (amount * 100).ToString("F0");
		}

		public virtual String ConfigureParameter
		{
			get { return this.GetElementValue<string>("ConfigureParameter"); }
			set { this.SetElementValue("ConfigureParameter", value); }
		}

		public virtual String BatchProxy
		{
			get { return this.GetElementValue<string>("BatchProxy"); }
			set { this.SetElementValue("BatchProxy", value); }
		}

		public virtual String UserID
		{
			get { return this.GetElementValue<string>("UserID"); }
			set { this.SetElementValue("UserID", value); }
		}

		public virtual String JobNumber
		{
			get { return this.GetElementValue<string>("JobNumber"); }
			set { this.SetElementValue("JobNumber", value); }
		}

		public virtual String Password
		{
			get { return this.GetElementValue<string>("Password"); }
			set { this.SetElementValue("Password", value); }
		}

		public virtual AuthChannel AuthChannel
		{
			get { return this.GetElementValue<AuthChannel>("AuthChannel"); }
			set { this.SetElementValue("AuthChannel", value); }
		}

		public virtual String PinpadModel
		{
			get { return this.GetElementValue<string>("PinpadModel"); }
			set { this.SetElementValue("PinpadModel", value); }
		}
	}
}
