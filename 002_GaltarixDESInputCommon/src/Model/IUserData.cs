/*
 * Declares access to users: listing and validating them, login and logout, the user's shortcuts
 * and their index fields, and a reset.
 */
using System.Collections.Generic;
using Galtarix.DES.Input.Common.Model.Shortcut;

namespace Galtarix.DES.Input.Common.Model
{
	public interface IUserData
	{
		IList<string> Users { get; }

		string ValidateUser(string userName);

		bool Login(string name, string password);

		bool LoggedIn { get; }

		void Logout();

		Shortcut.Shortcut[] PersonalAndGroupShortcuts { get; }

		IList<IndexField> GetIndexFields(Shortcut.Shortcut shortcut);

		void Reset();
	}
}
