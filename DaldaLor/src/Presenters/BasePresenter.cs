/*
 * Base type for presenters: gives subclasses a protected panel field and one static NLog logger
 * shared by all instances.
 */
using NLog;
using System.Windows.Forms;
using DaldaLor.Code;
using DaldaLor.Utils;

namespace DaldaLor.Presenters
{
	/// <summary>
	/// Base presenter class
	/// </summary>
	public class BasePresenter
	{
		protected UserControl CurrentPanel;

		protected static Logger Logger = LogManager.GetCurrentClassLogger();

		public BasePresenter()
		{
		}
	}
}
