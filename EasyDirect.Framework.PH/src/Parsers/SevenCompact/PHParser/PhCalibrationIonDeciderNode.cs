/*
 * Reads the lines of an ion calibration block. An "Ion:" line stores the rest of the line as
 * CalibrationData.IonType, and a buffer line such as "B1: 4.01 pH" becomes a new
 * CalibrationInstrumentData appended to BufferValueSets. The buffer ID is not used, so entries
 * keep their arrival order and a repeated ID adds a second entry. Any other line, or a match with
 * too few collection entries, returns an EmptyNode.
 */
using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using EasyDirect.PH.BusinessObjects;

namespace EasyDirect.Framework.PH.Parsers.SevenCompact.PHParser
{
	/// <summary>
	/// PhCalibrationIonDeciderNode
	/// </summary>
	internal class PhCalibrationIonDeciderNode : BaseNode
	{
		private const string IonRegex = "^(?<ION>(?i:Ion:))\\s?(?<TYPE>.*)";
		private const string BufferRegex = "^(?<BUFFER>(?i:B)(?<ID>\\d)(?:\\(.*\\))?:)\\s*(?<VALUE>[+-]?\\d+[\\.,]\\d+|\\d+[\\.,]\\d+(?i:e)[+-]\\d*|[+-]?\\d+)\\s*(?<UNIT>\\D*)$";
		
		/// <summary>
		/// processes the and return next node.
		/// </summary>
		/// <param name="receivedResult">The received result.</param>
		/// <param name="parsedData">The parsed data.</param>
		/// <returns></returns>
		internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
		{
			NameValueCollection settings;

			// "Ion:" is matched without regard to case, and the type part may be empty.
			if (RegexParser.ParseReceivedResult(receivedResult, IonRegex, out settings) && settings != null && settings.Count >= 2)
			{
                //Ion Type :
                parsedData.CalibrationData.IonType = settings.Get(1);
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
					parsedData.BufferValueSets = new List<CalibrationInstrumentData>();
				}

				parsedData.BufferValueSets.Add(bufferStandardData);
				return NextNodeSelector();
			}
			return new CommonNodes.EmptyNode();
		}
	}
}
