/*
 * Serializable report holding the header names for the result, origin, destination, cost and
 * ignore columns, plus its item rows; Items is null until assigned.
 */
using System;
using System.Collections.Generic;

namespace Core.Contract.Spitfire
{
	[Serializable]
	public class ResultReport
	{
		public string ResultHeaderName { get; set; }

		public string OriginHeaderName { get; set; }

		public string DestinationHeaderName { get; set; }

		public string CostColumnHeaderName { get; set; }

		public string IgnoreColumnHeaderName { get; set; }

		public List<ResultReportItem> Items { get; set; }
	}
}
