/*
 * Adds up sales totals from a custom sub-entity's multi-line text fields, and maps a field's
 * display name to its internal name. SalesTotalMod walks Sub1, Sub2Amt and Sub2SalesTotal in step,
 * one line per pass. It adds a Sub2SalesTotal line only when the matching Sub2Amt line contains
 * SalesTotalSearch within its first SalesTotalIndex characters. Both methods catch their own
 * exceptions and fall back to null or the running total.
 */
using System;
using System.Runtime.CompilerServices;

using Act.Framework.CustomEntities;
using Act.UI;

namespace QBImportTable
{
    public partial class QBCore : IPlugin
	{
		#region Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
		public static string CustomEntityFieldName(string DisplayName)
		{
			try
			{
                // The Policy field descriptors are fetched again on each call, and the first match
                // wins; null is returned when nothing matches or any step throws.
                CustomSubEntityManager<Policy> subManager = ((CustomEntityManager)GetCustomEntities(GetActFramework(_act))).GetSubEntityManager<Policy>(descriptor);
				CustomEntityFieldDescriptor[] cefds = (CustomEntityFieldDescriptor[])GetPolicyFieldDescriptors(subManager);
				for (int i = 0; i < cefds.Length; i++)
				{
					if (AreStringsEqual(GetMemberDisplayName(cefds[i]), DisplayName))
						return (string)GetMemberName(cefds[i]);
				}
				return null;
			}
			catch
			{
				return null;
			}
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
		public static double SalesTotalMod(CustomSubEntity CEL)
		{
			double SalesTotalVal=0;
			string OrireDoc="";
			bool SalesTotalSearchText;
			
			// An empty search text can match nothing, so the total is 0 and no field is read.
			SalesTotalSearchText = SalesTotalSearch == "";
			if (SalesTotalSearchText)
			{
				return 0;
			}
			
			try
			{
				string OriFileID;
                // These reads have no guard of their own, so a failure jumps to the outer catch
                // with the total still 0.
                OriFileID = GetMutableFieldByName(GetCustomEntityFields(CEL), GetCustomEntityFieldName("Ori File ID"), true).ToString();
                OrireDoc = GetMutableFieldByName(GetCustomEntityFields(CEL), GetCustomEntityFieldName("OriReDoc"), true).ToString();
                string OriDate;
                OriDate = GetMutableFieldByName(GetCustomEntityFields(CEL), GetCustomEntityFieldName("OriDate"), true).ToString();
				string Sub1="";
				// Optional fields fall back to an empty string, so an unreadable Sub1 gives zero
				// passes.
				try
				{
					Sub1 = GetMutableFieldByName(GetCustomEntityFields(CEL), GetCustomEntityFieldName("Sub1"), true).ToString();
				}
				catch{}
				string Sub2Amt="";
				try
				{
					Sub2Amt = GetMutableFieldByName(GetCustomEntityFields(CEL), GetCustomEntityFieldName("Sub2Amt"), true).ToString();
				}
				catch{}
				string Sub2SalesTotal="";
				try
				{
					Sub2SalesTotal = GetMutableFieldByName(GetCustomEntityFields(CEL), GetCustomEntityFieldName("Sub2SalesTotal"), true).ToString();
				}
				catch{}
				// Example: "a\nb" has one newline plus an unterminated last line, giving 2;
				// "a\nb\n" also gives 2.
				int NumCRLFs = 0;
				for( int p=0;p<Sub1.Length;p++ )
				{
					if( Sub1[p] != '\n' ) continue;
					NumCRLFs +=1;
				}
				if( Sub1.Length > 0 && Sub1[Sub1.Length-1] != '\n' ) NumCRLFs +=1;
				// One pass per line in Sub1, so the Sub1 line count decides how many Sub2Amt and
				// Sub2SalesTotal lines are read; a last line without a trailing newline is also
				// counted.
				for( int i =0;i<NumCRLFs;i++ )
				{
					bool ZeroAmtFlag = false;
					string Sub2AmtLine = "";
					try
					{
						string Sub2AmtSpare = Sub2Amt;
						// The text before the next newline is this pass's line, and the rest is
						// kept for later passes; with no newline left, IndexOf returns -1,
						// Substring throws, and the catch takes the remaining text whole.
						int carrLocat = Sub2AmtSpare.IndexOf(Environment.NewLine);
						string Sub2AmtPart = Sub2Amt.Substring(0,carrLocat);
						Sub2Amt = Sub2AmtSpare.Substring((carrLocat+Environment.NewLine.Length),(Sub2AmtSpare.Length-carrLocat-Environment.NewLine.Length));
						Sub2AmtLine = Sub2AmtPart.Replace(Environment.NewLine, "");
						try
						{
							// A line shorter than SalesTotalIndex throws here, so the flag stays
							// false and that line's total is skipped.
							if( Sub2AmtLine.Substring(0,SalesTotalIndex).Contains(SalesTotalSearch) )
							{
								ZeroAmtFlag = true;
							}
						}
						catch{}
					}
					catch 
					{
						Sub2AmtLine = Sub2Amt;
						try
						{
							if( Sub2AmtLine.Substring(0,SalesTotalIndex).Contains(SalesTotalSearch) )
							{
								ZeroAmtFlag = true;
							}
						}
						catch{}
					}
					string Sub2SalesTotalLine = "";
					try
					{
						string Sub2SalesTotalSpare = Sub2SalesTotal;
						// Sub2SalesTotal is consumed the same way, so its n-th line pairs with the
						// n-th Sub2Amt line.
						int CarrLocat = Sub2SalesTotalSpare.IndexOf(Environment.NewLine);
						string Sub2SalesTotalPart = Sub2SalesTotal.Substring(0,CarrLocat);
						Sub2SalesTotal = Sub2SalesTotalSpare.Substring((CarrLocat+Environment.NewLine.Length),(Sub2SalesTotalSpare.Length-CarrLocat-Environment.NewLine.Length));
						Sub2SalesTotalLine = Sub2SalesTotalPart.Replace(Environment.NewLine, "");
						if( ZeroAmtFlag )
						{
							SalesTotalVal = SalesTotalVal + ConvertToDouble(Sub2SalesTotalLine);
						}
					}
					catch 
					{
						Sub2SalesTotalLine = Sub2SalesTotal;
						if( ZeroAmtFlag )
						{
							SalesTotalVal = SalesTotalVal + ConvertToDouble(Sub2SalesTotalLine);
						}
					}
				}
			}
			catch{}
			// The sign flips when OriReDoc equals the looked-up string; OrireDoc is still empty if
			// its read failed.
			bool ReverseSign = OrireDoc == LookupString(42754);
			if( ReverseSign )
			{
				SalesTotalVal = (-1.0) * SalesTotalVal;
			}
			return SalesTotalVal;
		}

		#endregion
	}

}
