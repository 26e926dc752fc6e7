/*
 * Scans free text for two kinds of tokens. One is URLs that start with a caller-given protocol
 * plus "://"; the other is 7- or 8-digit work order numbers following "Work Order", "Workorder" or
 * "WO", matched without regard to case. Each finder loops over IndexOfAny hits, moves its search
 * start past every match, and passes the rest of the text to a private reader that uses
 * SimpleLexer to find where the token ends.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace evlalin
{
	public static class TextDemarcationTools
	{
		/// <param name="validProtocols">
		/// <para>One or more protocols without preceding compounds and without trailing colon (:) or double slashes (//).</para>
		/// <para>Examples: http, https, ftp, sftp, mailto, message, etc...</para>
		/// </param>
		/// <returns>
		/// A collection of URL-text and an index into the given text.
		/// If no URLs are detected, an empty collection is returned.
		/// </returns>
		/// <exception cref="System.ArgumentNullException"></exception>
		/// <exception cref="System.ArgumentException"></exception>
		public static IEnumerable<(string urlText, int index)> FindUrls(string text, params string[] validProtocols)
		{
			if(text == null)
			{
				throw new System.ArgumentNullException(nameof(text));
			}

			if(validProtocols == null)
			{
				throw new System.ArgumentNullException(nameof(validProtocols));
			}

			if(validProtocols.Length == 0)
			{
				throw new System.ArgumentException($"At minimum, 1 valid protocol must be provided.", nameof(validProtocols));
			}
			
			var urls = new List<(string urlText, int index)>();
			var datums = validProtocols.Select(protocol => protocol + "://");
			var datums_ = datums.ToArray();
			int searchStartIndex = 0;

			do
			{
				int protocolStartIndex;
				string protocolMatch;
				(protocolStartIndex, protocolMatch) = text.IndexOfAny(datums_, searchStartIndex, System.StringComparison.OrdinalIgnoreCase);
				// A miss yields a negative index and no match, which leaves searchStartIndex
				// negative and ends the loop.
				searchStartIndex = protocolStartIndex + (protocolMatch?.Length ?? 0);

				if(protocolStartIndex >= 0)
				{
					// The URL text resumes right after the protocol marker; advancing past its
					// length keeps the next search from finding the same URL again.
					string remainingText = ReadToNaturalTerminus(text, searchStartIndex);
					searchStartIndex += remainingText.Length;
					urls.Add((protocolMatch + remainingText, protocolStartIndex));
				}
			} while(searchStartIndex >= 0);

			return urls;
		}

		public static IEnumerable<int> FindWorkOrderIds(string text)
		{
			if(text == null)
			{
				throw new System.ArgumentNullException(nameof(text));
			}

			var workOrderIds = new List<int>();
			int startSearchIndex = 0;

			do
			{
				int searchIndex;
				string searchTerm;
				(searchIndex, searchTerm) = text.IndexOfAny(new string[] { "Work Order", "Workorder", "WO" }, startSearchIndex, System.StringComparison.OrdinalIgnoreCase);
				startSearchIndex = searchIndex + (searchTerm?.Length ?? 0);

				if(searchIndex >= 0 && TryReadWorkOrderId(text, startSearchIndex, out int workOrderId))
				{
					workOrderIds.Add(workOrderId);
					startSearchIndex += 7; // start searching from index assuming a perfect 7 digit ID brackets the expected range
				}
			} while(startSearchIndex >= 0);

			return workOrderIds;
		}

		/// <summary>
		/// Advances until whitespace or the end of the text, backs off that whitespace, then drops
		/// one trailing comma, period or semicolon so sentence punctuation stays out of the URL.
		/// Only a single such character is removed.
		/// </summary>
		private static string ReadToNaturalTerminus(string text, int startIndex)
		{
			var terminalCharacters = new char[] { ',', '.', ';' };
			var lexer = new System.Text.SimpleLexer(text);
			if(startIndex != 0)
			{
				lexer.MoveForward(startIndex);
			}

			while(!lexer.AtEnd && !lexer.Accept(char.IsWhiteSpace))
			{
				lexer.MoveForward(1);
			}

			if(char.IsWhiteSpace(lexer.Previous))
			{
				lexer.MoveBackward(1);
			}

			if(terminalCharacters.Contains(lexer.Previous))
			{
				lexer.MoveBackward(1);
			}

			return lexer.LexedText.Substring(startIndex);
		}

		private static bool TryReadWorkOrderId(string text, int startIndex, out int workOrderId)
		{
			workOrderId = -1;
			var lexer = new System.Text.SimpleLexer(text);

			if(startIndex != 0)
			{
				lexer.MoveForward(startIndex);
			}

			int leewayMoved;

			// Up to five spaces or '#' characters may sit between the keyword and the digits, as
			// in "WO #1234567".
			int leewayMax = 5;
			for(leewayMoved = 0; leewayMoved < leewayMax; leewayMoved++)
			{
				if(!(lexer.Accept(' ') || lexer.Accept('#')))
				{
					break;
				}
			}
			
			int distanceMoved;

			int intWidthMax = 9;
			for(distanceMoved = 0; distanceMoved < intWidthMax; distanceMoved++)
			{
				if(!lexer.AcceptRange('0', '9'))
				{
					break;
				}
			}

			// Only 7- or 8-digit runs count. Shorter runs fail, and the digit loop stops at nine,
			// so longer runs fail too.
			if(distanceMoved != 7 && distanceMoved != 8)
			{
				return false;
			}

			// Parsing starts after the skipped spaces and '#', so "WO #1234567" yields 1234567.
			int parseStartIndex = startIndex + leewayMoved;
			string parseText = lexer.LexedText.Substring(parseStartIndex);
			bool success = int.TryParse(parseText, System.Globalization.NumberStyles.Number, CultureInfo.InvariantCulture, out workOrderId);
			return success;
		}
	}
}
