/*
 * Static entry point that routes history and export-template calls to an enterprise or a local
 * IDataAccess, chosen afresh on each call from TenantDetailsManager.IsEnterprise. It also manages
 * scan profiles held in SettingsManager.TOPSETTINGS. When a tenant id is set, local transaction
 * inserts are mirrored to the enterprise store with their personal fields stripped. Profile
 * changes are persisted by saving the whole settings object through UVSettingMgr.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NLog;
using System.Windows.Forms;
using DaldaLor.Utils;

namespace DaldaLor.Code.DataAccess
{
	static class UVDBMgr
	{
		static readonly Logger Logger = LogManager.GetCurrentClassLogger();
		/// <summary>
		/// Drained one item per StoreDocuments call.
		/// </summary>
		static Queue<Entities.HistoryDocument> cachedDocuments = new Queue<Entities.HistoryDocument>();

		static IDataAccess DB()
		{
			if (TenantDetailsManager.IsEnterprise)
			{
				return new EnterpriseDataAccess();
			}
			return new LocalDataAccess();
		}
		public static bool InsertTransaction(Entities.HistoryDocument histd)
		{
			if (TenantDetailsManager.IsEnterprise)
			{
				return DB().InsertTransaction(histd);
			}
			// The local insert runs first and its result is what the method returns; the
			// enterprise copy below cannot change it.
			bool ret = ((IDataAccess)new LocalDataAccess()).InsertTransaction(histd);
			try
			{
				if (TenantDetailsManager.TenantId != null)
				{
					EnterpriseDataAccess eda = new EnterpriseDataAccess();
					histd.TransactionSource = "PC";
					// The object passed in is overwritten here, so the caller sees the redacted
					// values afterwards. The name is Redacted_ followed by the UTC day and
					// millisecond, e.g. day 7 at 42 ms gives Redacted_742.
					histd.FirstName = string.Format($"Redacted_{DateTime.UtcNow.Day}{DateTime.UtcNow.Millisecond}");

					histd.Surname = "";
					histd.DocumentNumber = "";
					histd.IssuingStateName = "";
					histd.IssuingStateCode = "";
					histd.IssueDate = null;
					histd.ExpirationDate = null;
					histd.DocumentTypeName = "";
					histd.DocumentTypeIssue = "";
					histd.BirthDate = null;
					histd.Sex = "";
					histd.EyeColor = "";
					histd.HairColor = "";
					histd.Height = "";
					histd.Weight = "";
					histd.AddressLine1 = "";
					histd.AddressCity = "";
					histd.AddressState = "";
					histd.AddressPostalCode = "";
					histd.DocumentLocator = "";
					histd.Images = new List<BasicImage>();

					((IDataAccess)eda).InsertTransaction(histd);
				}
			}
			catch (Exception ex)
			{
				// Enterprise failures are only logged, leaving the local result untouched.
				Logger.Error(ex, "Error sending registered base transaction to portal: " + ex.Message);
			}
			return ret;
		}

		/// <summary>
		/// Sends the next cached document to the enterprise store.
		/// NOTE: Function can be recalled to insert all documents saved in the queue.
		/// </summary>
		/// <returns>true while documents remain in the queue</returns>
		public static bool StoreDocuments()
		{
			if (cachedDocuments.Count > 0)
			{
				// The document leaves the queue before the insert, so if the insert throws, the
				// exception propagates and the document is not re-queued.
				var doc = cachedDocuments.Dequeue();
				((IDataAccess)new EnterpriseDataAccess()).InsertTransaction(doc);
				if (cachedDocuments.Count > 0)
				{
					return true; // run again!
				}
				return false;


			}
			return false;
		}


		public static bool UpsertExportTemplate(Entities.ExportTemplate t)
		{
			return DB().UpsertExportTemplate(t);
		}

		public static List<Entities.ExportTemplate> GetExportTemplates()
		{
			return DB().GetExportTemplates();
		}

		public static Entities.ExportTemplate GetExportTemplateById(string id)
		{
			return DB().GetExportTemplateById(id);
		}

		public static bool DeleteExportTemplateById(string id)
		{
			return DB().DeleteExportTemplateById(id);
		}

		/// <summary>
		/// Retreives all history records between provided dates.
		/// </summary>
		/// <param name="template"></param>
		/// <param name="start"></param>
		/// <param name="end"></param>
		/// <returns></returns>
		public static List<Entities.HistoryDocument> GetHistoryDocuments(Entities.ExportTemplate template, DateTime start, DateTime end)
		{
			try
			{
				return DB().GetHistoryDocuments(template, start, end);
			}
			catch (Exception ex)
			{
				Logger.Error("Error retrieving hystory documents from DB: " + ex.Message);
				// On any failure, callers get null rather than an empty list.
				return null;
			}
		}


		/// <summary>
		/// Purges the historical transaction data to maintain the defined size of the database
		/// </summary>
		/// <param name="historyNumber"></param>
		/// <param name="rtype"></param>
		/// <returns></returns>
		public static int PurgeTransactionData(int historyNumber, Enums.EnumRangeType rtype)
		{
			// Zero or negative counts return 0 without opening a data store.
			if (historyNumber < 1)
			{
				return 0;
			}

			return DB().PurgeTransactionData(historyNumber, rtype);
		}

		#region Profile Management
		public static List<ScanProfile> GetProfileList()
		{
			// An empty list is returned while settings are absent.
			if (SettingsManager.TOPSETTINGS is null)
			{
				return new List<ScanProfile>();
			}
			return SettingsManager.TOPSETTINGS.ProfileList;
		}

		internal static void UpdateProfile(ScanProfile p)
		{
			UVSettings uvProfile = SettingsManager.TOPSETTINGS.Get(p.ProfileName);
			if (uvProfile == null)
			{
				throw new ArgumentOutOfRangeException("Profile Name " + p.ProfileName + " not found in settings.");
			}
			// Only the description is copied from p; the profile is found by name, so ProfileName
			// itself cannot be changed here.
			uvProfile.ProfileDescription = p.ProfileDescription;
			//Note: Apply Save command to update File
			UVSettingMgr.Save(SettingsManager.TOPSETTINGS, true);

		}

		internal static void RemoveProfile(ScanProfile p)
		{
			var targetprofile = SettingsManager.TOPSETTINGS.Get(p.ProfileName);
			if (targetprofile == null)
			{
				throw new ArgumentOutOfRangeException("Profile Name " + p.ProfileName + " not found in settings.");
			}
			// The existence check runs first, so a missing name reports not-found even when it is
			// the base profile name.
			if (p.ProfileName == "Base Profile")
			{
				// can not remove base profile
				throw new ArgumentOutOfRangeException("Cannot delete base profile.");
			}

			SettingsManager.TOPSETTINGS.Profiles.Remove(p.ProfileName);
			//Note: Apply Save command to update File
			UVSettingMgr.Save(SettingsManager.TOPSETTINGS, true);

		}
		#endregion
	}



}
