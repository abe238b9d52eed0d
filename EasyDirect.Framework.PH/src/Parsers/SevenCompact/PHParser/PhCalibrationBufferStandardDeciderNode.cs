/*
 * Handles one received line of a calibration printout. It recognises buffer lines such as "B1:
 * 4.01 pH" and standard lines such as "Standard 1: 10.0", and writes the number and unit into
 * parsedData.BufferValueSets at the slot given by the single-digit ID. Buffer lines keep their own
 * unit, while standard lines take the unit that PhCalibrationUnitNode stored in CalibrationUnit. A
 * line matching neither pattern is stored as the calibration mode and drops the last entry of the
 * list. Each recognised case hands over to NextNodeSelector, and a match whose collection has
 * fewer than four entries ends in an EmptyNode.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using EasyDirect.PH.BusinessObjects;

namespace EasyDirect.Framework.PH.Parsers.SevenCompact.PHParser
{
	/// <summary>
	/// PhCalibrationBufferStandardDeciderNode
	/// </summary>
	internal class PhCalibrationBufferStandardDeciderNode : BaseNode
	{
		#region prviate members

		/// <summary>
		/// Matches "B", a one-digit ID, optional text in brackets and a colon. The number after it
		/// is a signed decimal with dot or comma, an unsigned decimal with exponent, or a signed
		/// integer, and any text without digits follows as the unit.
		/// </summary>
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
			if (RegexParser.ParseReceivedResult(receivedResult, BufferRegex, out settings))
			{
				if (settings != null && settings.Count >= 4)
				{
					if (parsedData.BufferValueSets == null)
					{
						parsedData.BufferValueSets = new List<CalibrationInstrumentData>();
					}

					// The ID is one digit, so the conversion cannot overflow. "B2" gives index 1,
					// while "B0" gives -1, which fails both branches below, so nothing is written
					// but the next node is still returned.
					int index = Convert.ToInt32(settings.Get("ID").Trim(), CultureInfo.InvariantCulture) - 1;

					// A new entry is appended at the end rather than placed at the index, so ID 3
					// on an empty list lands at position 0.
					if (parsedData.BufferValueSets.Count <= index)
					{
						var bufferStandardData = new CalibrationInstrumentData
						{
							BufferStandardValue = settings.Get(2),
							BufferStandardUnit = settings.Get(3)
						};
						parsedData.BufferValueSets.Add(bufferStandardData);
					}
					else if (index >= 0 && parsedData.BufferValueSets.Count > index && parsedData.BufferValueSets.ElementAt(index) != null)
					{
						parsedData.BufferValueSets.ElementAt(index).BufferStandardValue = settings.Get(2);
						parsedData.BufferValueSets.ElementAt(index).BufferStandardUnit = settings.Get(3);
					}

					return NextNodeSelector();
				}
			}
			else if (RegexParser.ParseReceivedResult(receivedResult, StandardRegex, out settings))
			{
				if (settings != null && settings.Count >= 4)
				{
					if (parsedData.BufferValueSets == null)
					{
						parsedData.BufferValueSets = new List<CalibrationInstrumentData>();
					}

					int index = Convert.ToInt32(settings.Get("ID").Trim(), CultureInfo.InvariantCulture) - 1;

					if (parsedData.BufferValueSets.Count <= index)
					{
						var bufferStandardData = new CalibrationInstrumentData
						{
							BufferStandardValue = settings.Get(2),
							BufferStandardUnit = parsedData.CalibrationUnit
						};
						parsedData.BufferValueSets.Add(bufferStandardData);
					}
					else if (index >= 0 && parsedData.BufferValueSets.Count > index && parsedData.BufferValueSets.ElementAt(index) != null)
					{
						parsedData.BufferValueSets.ElementAt(index).BufferStandardValue = settings.Get(2);
						parsedData.BufferValueSets.ElementAt(index).BufferStandardUnit = parsedData.CalibrationUnit;
					}
					return NextNodeSelector();
				}
			}
			else
			{
				// Any line that is neither a buffer nor a standard counts as the mode text, and
				// the last set is removed whichever line added it.
				parsedData.CalibrationData.CalibrationMode = receivedResult;

				if (parsedData.BufferValueSets != null && parsedData.BufferValueSets.Count > 0)
				{
					parsedData.BufferValueSets.Remove(parsedData.BufferValueSets.Last());
				}
				
				return NextNodeSelector();
			}
			return new CommonNodes.EmptyNode();
		}
	}
}
