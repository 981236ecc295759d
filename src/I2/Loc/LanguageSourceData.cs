using UnityEngine;
using System;

namespace I2.Loc
{
	public enum eSpreadsheetUpdateMode{None, Replace, Merge, AddNewTerms};

	public enum ePluralType{Zero, One, Two, Few, Many, Plural};

	/// <summary>
	/// Values are separate bits, so states can be combined bitwise.
	/// </summary>
	public enum eLanguageDataFlags {DISABLED=1, KEEP_LOADED=2, NOT_LOADED=4	};                   // DISABLED: won't be in build; KEEP_LOADED: once loaded don't unspool; NOT_LOADED: initial loading state

	/// <summary>
	/// There is no zero member, and Normal and AutoTranslated can combine to 3.
	/// </summary>
	[Flags]
	public enum TranslationFlag : byte
	{
		Normal = 1,
		AutoTranslated = 2
	}
}
