/*
 * Reads a measurement line and stores its value and unit in MeasurementData, or stores an "Ion:"
 * line in MeasurementData.IonType. The value may be a decimal with dot or comma, an exponent form,
 * an integer or a run of dashes, followed by a unit without digits. When the unit is not among the
 * known pH, mV or relative mV units, the line is split on spaces instead and its first two pieces
 * are used. Other lines return an EmptyNode.
 */
using System;
using System.Collections.Specialized;
using System.Linq;

namespace EasyDirect.Framework.PH.Parsers.SevenCompact.PHParser
{
	/// <summary>
	/// PhMeasurementResultDeciderNode
	/// </summary>
	internal class PhMeasurementResultDeciderNode : BaseNode
	{
		private const string ResultRegex = "^(?<RESULT>^)(?<VALUE>[+-]?\\d+[\\.,]\\d+(?i:e)[+-]\\d+|[+-]?\\d+[\\.,]\\d+|[+-]?\\d+|[-]+)\\s*(?<UNIT>\\D+)$";
		private const string IonRegex = "^(?<ION>(?i:Ion:))\\s?(?<TYPE>.*)";

		/// <summary>
		/// processes the and return next node.
		/// </summary>
		/// <param name="receivedResult">The received result.</param>
		/// <param name="parsedData">The parsed data.</param>
		/// <returns></returns>
		internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
		{
			NameValueCollection settings;

			if (RegexParser.ParseReceivedResult(receivedResult, ResultRegex, out settings) && settings != null && settings.Count >= 3)
			{
				if (IsValidResult( settings.Get(2).Trim()))
				{
					parsedData.MeasurementData.Result = settings.Get(1);
					parsedData.MeasurementData.ResultUnit = settings.Get(2).Trim().Replace('`', '.');
				}
				else
				{
					// If the line holds no space, as in "7.00pH", fewer than two pieces result and
					// nothing is stored, though the next node is still returned.
					var receivedCollections = receivedResult.Split(new[] {' '});
					if (receivedCollections.Length >= 2)
					{
						parsedData.MeasurementData.Result = receivedCollections[0];
						parsedData.MeasurementData.ResultUnit = receivedCollections[1].Trim().Replace('`', '.');
					}
				}
				return NextNodeSelector();
			}
			if (RegexParser.ParseReceivedResult(receivedResult, IonRegex, out settings) && settings != null && settings.Count >= 2)
			{
				//Ion Type :
				parsedData.MeasurementData.IonType = settings.Get(1);
				return NextNodeSelector();
			}

			return new CommonNodes.EmptyNode();
		}

		/// <summary>
		/// The unit is compared with string.Equals, so matches are exact and case-sensitive. The
		/// three ParserTokenConstants lists are checked in turn.
		/// </summary>
		private bool IsValidResult(string result)
		{
			if (ParserTokenConstants.UnitsForpH.Any(result.Equals))
			{
				return true;
			}
			if (ParserTokenConstants.UnitsFormV.Any(result.Equals))
			{
				return true;
			}
			if (ParserTokenConstants.UnitsForRelativemV.Any(result.Equals))
			{
				return true;
			}
			return false;
		}
	}
}
