/*
 * Pairs a Term with the TermMeasureUnit that its TermMeasureUnitId names.
 */
namespace Zaltavan.School.Terms;

public class TermWithNavigationProperties
{
    public Term Term { get; set; }

    public TermMeasureUnit TermMeasureUnit { get; set; }
}
