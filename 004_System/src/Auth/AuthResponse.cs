/*
 * Keeps the raw reply text as a list of lines and declares virtual accessors for parsed fields.
 * AddResult decodes bracketed hex escapes such as "[0d]" into characters before splitting the text
 * into lines. ToString does the reverse, escaping control characters, characters above 127 and
 * brackets, so the stored lines print as one readable string. Most field accessors throw
 * NotImplementedException here and return data only in a response type that overrides them.
 */
using System;
using System.Collections.Generic;

namespace Auth
{
	public class AuthResponse
	{
		/// <summary>
		/// One entry per line produced by AddResult, in the order received.
		/// </summary>
		protected List<string> Results { get; set; }

		public AuthResponse()
		{
			Results = new List<string>();
		}

		/// <summary>
		/// The text between '[' and ']' is read as hexadecimal and replaced by that character; e.g.
		/// "OK[0d]DONE" becomes "OK\rDONE", and "[41]" yields "A", before ToLines splits the
		/// result.
		/// </summary>
		public virtual void AddResult(string s)
		{
			string s2 = "";

			string buff = "";

			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];

				if (c == '[')
				{
					buff = "[";
				}
				else if (c == ']')
				{
					var b = ((char)(Int32.Parse(buff.Substring(1), System.Globalization.NumberStyles.HexNumber))).ToString();
					s2 += b;
					buff = "";
				}
				else
					if (buff != "")
					buff += c;
				else
					s2 += c;

			}

			s = s2;
			foreach (string s1 in s.ToLines())
				Results.Add(s1);
		}

		/// <summary>
		/// Each escaped character is written as its code in at least two lowercase hex digits; e.g.
		/// the result "A[1]" followed by a tab becomes "A[5b]1[5d][09]".
		/// </summary>
		public override string ToString()
		{
			string s2 = "";
			foreach (string s1 in Results)
			{
				for (int i = 0; i < s1.Length; i++)
				{
					char c = s1[i];

					if (c < 32 || c > 127 || c == '[' || c == ']')
						s2 += "[" + ((int)c).ToString("x02") + "]";
					else
						s2 += c.ToString();
				}

				// A carriage return ends each stored line, including the last.
				s2 += '\r';

			}

			return s2;
		}

		public virtual T GetElementValue<T>(string tag)
		{
			throw new NotImplementedException();
		}





		public virtual decimal Balance
		{
			get { throw new NotImplementedException(); }
		}

		public virtual decimal Amount
		{
			get { throw new NotImplementedException(); }
		}

		public virtual decimal Total
		{
			get { throw new NotImplementedException(); }
		}

		public virtual decimal Tip
		{
			get { throw new NotImplementedException(); }
		}

		public virtual decimal PartialAuthAmount
		{
			get { throw new NotImplementedException(); }
		}

		public virtual Int32 TxID
		{
			get { throw new NotImplementedException(); }
		}

		public virtual String ApprovalCode
		{
			get { throw new NotImplementedException(); }
		}


		public virtual DateTime? TransactionTime
		{
			get { throw new NotImplementedException(); }
		}

		public virtual String ReferenceNumber
		{
			get { throw new NotImplementedException(); }
		}

		/// <summary>
		/// TransNumber and ErrorText return "" rather than throwing, so reading them never fails on
		/// the base type.
		/// </summary>
		public virtual String TransNumber
		{
			get { return ""; }
		}

		public virtual String SequenceNumber
		{
			get { throw new NotImplementedException(); }
		}

		public virtual CardType CardType
		{
			get { throw new NotImplementedException(); }
		}

		public virtual String CardNumber
		{
			get { throw new NotImplementedException(); }
		}


		public virtual String CardHolderName
		{
			get { throw new NotImplementedException(); }
		}

		public virtual EntryMode EntryMode
		{
			get { throw new NotImplementedException(); }
		}

		public virtual AuthStatus AuthStatus
		{
			get { throw new NotImplementedException(); }
		}

		public virtual CardHolderLanguage Language
		{
			get { throw new NotImplementedException(); }
		}




		public virtual AuthCode Code
		{
			get { throw new NotImplementedException(); }
		}

		public virtual String MerchantID
		{
			get { throw new NotImplementedException(); }
		}

		public virtual String TerminalID
		{
			get { throw new NotImplementedException(); }
		}

		public virtual String ErrorText
		{
			get { return ""; }
		}

		/// <summary>
		/// On a plain AuthResponse this throws, because AuthStatus does. ErrorText is appended
		/// after " : " only when it is non-empty.
		/// </summary>
		public string GetErrorDescription()
		{
			string ret = this.AuthStatus.Format();
			if (this.ErrorText != "")
				ret += " : " + this.ErrorText;

			return ret;
		}

		/// <summary>
		/// The base never asks for a signature, whatever the response holds.
		/// </summary>
		public virtual bool NeedSignature()
		{
			return false;
		}
	}
}
