/*
 * Reads or rewrites one contact picked by its ID string, answering null or false when no contact
 * has that ID.
 */
namespace Act2005DirectoryHelper
{
	public partial class ActDatabase
	{
		public IActContact GetContact(string ID)
		{
			Act.Framework.Contacts.Contact contact = FindContact(ID);
			if (contact == null)
				return null;
			return GetContactInfo(contact);
		}

		public bool UpdateContact(IActContact contact)
		{
			Act.Framework.Contacts.Contact actContact = FindContact(contact.ID);
			if (actContact == null)
				return false;
			return _UpdateContact(actContact, contact);
		}

		// Looks in the whole database, not the filtered list
		private Act.Framework.Contacts.Contact FindContact(string ID)
		{
			Act.Framework.Contacts.ContactList all = contacts.GetContacts(null);
			for (int i = 0; i < all.Count; i++)
			{
				// An exact match on the GUID's default lowercase, hyphenated text, so an ID in
				// upper case or in braces finds nothing.
				if (all[i].ID.ToString() == ID)
					return all[i];
			}
			return null;
		}
	}
}
