using System.Linq;
using DaldaLor.Code;
using DaldaLor.Code.DataAccess;
using DaldaLor.Utils;

namespace DaldaLor.Presenters
{
	public class SettingsPresenter
	{
		public SettingsPresenter()
		{
		}

		/// <summary>
		/// Check Profile Name is valid or not
		/// </summary>
		/// <param name="profile_name">profile name</param>
		/// <returns></returns>
		public string ValidateProfileName(string profile_name)
		{
			if (string.IsNullOrEmpty(profile_name))
			{
				return "Profile Name cannot be null";
			}
			else if (UVDBMgr.GetProfileList().Any(p => p.ProfileName == profile_name))
			{
				return "Profile Name must be unique";
			}
			return "";
		}
    }
}
