// Stand-in for I2 Localization's TermsPopupAttribute: in the editor it shows a term picker for a string field.
using UnityEngine;

namespace I2.Loc
{
	public class TermsPopupAttribute : PropertyAttribute
	{
	}
}
