/*
 * Names five import formats, numbered 0 to 4 in declared order.
 */
namespace IxreTro.Parsers
{
    /// <summary>
    /// 匯入類型列舉。
    /// </summary>
	public enum HandImportType
	{
		StandardHand, StandardSummary, AlternateHandFormat, OldHandFormat, AlternateSummary
	}
}
