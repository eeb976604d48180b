/*
 * Declares how callers get a Profile and reset the profile data.
 */
namespace Galtarix.DES.Input.Common.Model
{
	public interface IProfileData
	{
		Profile GetProfile();

		void Reset();
	}
}
