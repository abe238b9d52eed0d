/*
 * Reads the lines after a calibration, attaching slope results to existing buffer entries and
 * adding buffer or standard entries as they appear. The four patterns are tried in order, and the
 * first usable one wins. A plain "Slope:" line updates the last entry of BufferValueSets, while a
 * line such as "S.(B1-B2): 98.5 %" updates the entry picked by its second buffer digit. Buffer
 * lines keep their own unit and standard lines take CalibrationUnit, and both are appended
 * whatever their ID. Lines that match none of the patterns return an EmptyNode.
 */
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using EasyDirect.PH.BusinessObjects;

namespace EasyDirect.Framework.PH.Parsers.SevenCompact.PHParser
{
	/// <summary>
	/// PhCalibrationSlopeDeciderNode
	/// </summary>
	internal class PhCalibrationSlopeDeciderNode : BaseNode
	{
		#region prviate members

		/// <summary>
		/// Both value alternatives can match nothing, so a line like "Slope: %" gives an empty
		/// slope after trimming.
		/// </summary>
		private const string SlopeRegex = "^(?<SLOPE_ABS>(?i:slope:))\\s*(?<SLOPEVAL>[+-]?\\d*[\\.,]\\d*|[+-]?\\d*)(?<Unit>.*)";
		private const string SlopeBufferRegex = "^(?<SLOPE1>(?i:s[\\.,]\\([Bs]\\d.[Bs](?<ID>\\d)\\))):\\s+(?<VAL>[+-]?\\d+[\\.,]\\d+|[+-]?\\d+)(?<UNIT>\\D+)$";
		private const string BufferRegex = "^(?<BUFFER>(?i:B)(?<ID>\\d)(?:\\(.*\\))?:)\\s*(?<VALUE>[+-]?\\d+[\\.,]\\d+|\\d+[\\.,]\\d+(?i:e)[+-]\\d*|[+-]?\\d+)\\s*(?<UNIT>\\D*)$";
		private const string StandardRegex = "^(?<STD>^(?i:Standard|Std.)\\s?(?<ID>\\d):)\\s*(?<VALUE>[+-]?\\d+[\\.,]\\d+(?i:e)[+-]?\\d+|[+-]?\\d+[\\.,]\\d+|[+-]?\\d+)\\s*(?<UNIT>\\D*)$";

		#endregion prviate members

		/// <summary>
		/// processes the and return next node.
		/// </summary>
		/// <param name="receivedResult">The received result.</param>
		/// <param name="parsedData">The parsed data.</param>
		/// <returns></returns>
		internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
		{
			NameValueCollection settings;

			if (RegexParser.ParseReceivedResult(receivedResult, SlopeRegex, out settings) && settings != null && settings.Count >= 3)
			{
			    var slope = settings.Get("SLOPEVAL").Trim();
			    // When there is no last entry to update, the line is not consumed here and falls
			    // through to the remaining patterns, ending in an EmptyNode unless one of them
			    // matches.
			    if (parsedData.BufferValueSets != null && parsedData.BufferValueSets.Count > 0 && parsedData.BufferValueSets.Last() != null)
			    {
			        parsedData.BufferValueSets.Last().Slope = slope;
			        parsedData.BufferValueSets.Last().SlopeUnit = settings.Get(2);
			        return NextNodeSelector();
			    }
			}
			if (RegexParser.ParseReceivedResult(receivedResult, SlopeBufferRegex, out settings) && settings != null && settings.Count >= 4)
			{
				// For "S.(B1-B2)" the ID is 2, giving index 1. An index outside the list leaves
				// everything unchanged but still moves on to the next node.
				int index = Convert.ToInt32(settings.Get("ID").Trim(), CultureInfo.InvariantCulture) - 1;

				if (index >= 0 && parsedData.BufferValueSets != null && parsedData.BufferValueSets.Count > index &&
				    parsedData.BufferValueSets.ElementAt(index) != null)
				{
					parsedData.BufferValueSets.ElementAt(index).Slope = settings.Get(2);
					parsedData.BufferValueSets.ElementAt(index).SlopeUnit = settings.Get(3);
				}
				return NextNodeSelector();
			}
			if (RegexParser.ParseReceivedResult(receivedResult, BufferRegex, out settings) && settings != null && settings.Count >= 4)
			{
				var bufferStandardData = new CalibrationInstrumentData
				{
					BufferStandardValue = settings.Get(2),
					BufferStandardUnit = settings.Get(3)
				};
				if (parsedData.BufferValueSets == null)
				{
					parsedData.BufferValueSets = new System.Collections.Generic.List<CalibrationInstrumentData>();
				}

				parsedData.BufferValueSets.Add(bufferStandardData);
				return NextNodeSelector();
			}
			// Standard entries are appended rather than matched by ID, so each standard line adds
			// one more set.
			if (RegexParser.ParseReceivedResult(receivedResult, StandardRegex, out settings) && settings != null && settings.Count >= 4)
			{
				var bufferStandardData = new CalibrationInstrumentData
				{
					BufferStandardValue = settings.Get(2),
					BufferStandardUnit = parsedData.CalibrationUnit
				};
				if (parsedData.BufferValueSets == null)
				{
					parsedData.BufferValueSets = new System.Collections.Generic.List<CalibrationInstrumentData>();
				}

				parsedData.BufferValueSets.Add(bufferStandardData);
				return NextNodeSelector();
			}

			return new CommonNodes.EmptyNode();
		}
	}
}
