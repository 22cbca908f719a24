/*
 * Enumerations naming document engines and kinds of engine dependency.
 */
namespace DaldaLor.Code.NewModels
{
	public enum DocEngines
	{
		ACUANT,
		REGULA,
		VERIDOCS,
		IDSCAN,
		ID
	}
	public enum DependencyType
	{
		NONE = -1,
		DRIVERS = 0,
		ENGINE = 1,
		LIBRARY = 2
	}
}
