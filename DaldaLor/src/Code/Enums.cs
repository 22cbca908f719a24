/*
 * Enumerations for save targets, status and event settings, result filters, history detail, purge
 * range units and custom field character types.
 */
using System;

namespace DaldaLor.Code
{
	public enum SaveToType
	{
		TransactionReport = 0,
		SampleFile = 1,
		TransactionReportCensored = 2
	}
}

namespace DaldaLor.Code.Enums
{
	public enum EnumStatusSetting
	{
		None = 0,
		Pass = 1,
		Fail = 2
	}

	public enum EnumEventSetting
	{
		Inserted = 0,
		Classified = 1,
		Completed = 2
	}

	[Flags]
	public enum EnumSettingsFilters
	{
		/// <summary>
		/// Filters combine by OR, e.g. FailedResult | AttentionResult = 12; None is 0.
		/// </summary>
		None = 0,
		UnClassified = 1,
		Generic = 2,
		FailedResult = 4,
		AttentionResult = 8,
		PassResult = 16,
	}

	public enum HistoryLevel
	{
		Count,
		Basic,
		Detailed,
	}

	public enum EnumRangeType
	{
		Days,
		Weeks,
		Months,
		Years
	}

	public enum EnumCustomFieldType
	{
		None,
		Numeric,
		Alphabetic,
		AlphaNumeric

	}
}
