/*
 * Contract for the history store: insert transactions, manage export templates by string id, fetch
 * a template's history in a date range, and purge old transactions by range unit.
 */
using System;
using System.Collections.Generic;

namespace DaldaLor.Code.DataAccess
{
	public interface IDataAccess
	{
		bool InsertTransaction(Entities.HistoryDocument d);
		bool UpsertExportTemplate(Entities.ExportTemplate t);
		List<Entities.ExportTemplate> GetExportTemplates();
		Entities.ExportTemplate GetExportTemplateById(string id);
		bool DeleteExportTemplateById(string id);
		List<Entities.HistoryDocument> GetHistoryDocuments(Entities.ExportTemplate template, DateTime start, DateTime end);
		int PurgeTransactionData(int historyNumber, Enums.EnumRangeType rtype);
	}
}
