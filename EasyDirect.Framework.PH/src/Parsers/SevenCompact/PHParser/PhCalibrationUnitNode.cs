namespace EasyDirect.Framework.PH.Parsers.SevenCompact.PHParser
{
	/// <summary>
	///	PhCalibrationUnitNode
	/// </summary>
	internal class PhCalibrationUnitNode : BaseNode
	{
		/// <summary>
		/// processes the and return next node.
		/// </summary>
		/// <param name="receivedResult">The received result.</param>
		/// <param name="parsedData">The parsed data.</param>
		/// <returns></returns>
		internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
		{
		    // The whole line is kept as the unit, unchecked and untrimmed; the standard entries
		    // read it later.
		    parsedData.CalibrationUnit = receivedResult;
		    return NextNodeSelector();
		}
	}
}
