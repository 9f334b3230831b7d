// Stand-in for ACT! 2005's framework (Act.Framework), which ships only with ACT!.
// Only the members that Act2005DirectoryHelper calls. Each database's contacts are
// kept in memory, shared by every ActFramework that logs on to the same database
// name, for the life of the process. There is no credential check.
using System;
using System.Collections.Generic;
using Act.Framework.Contacts;
using Act.Framework.Lookups;

namespace Act.Framework
{
	public class ActFramework
	{
		private static Dictionary<string, List<Contact>> databases = new Dictionary<string, List<Contact>>();
		private ContactManager m_Contacts;
		private LookupManager m_Lookups;

		public ContactManager Contacts
		{ get { return m_Contacts; } }

		public LookupManager Lookups
		{ get { return m_Lookups; } }

		public void LogOn(string database, string user, string password)
		{
			List<Contact> stored;
			lock (databases)
			{
				if (!databases.TryGetValue(database, out stored))
				{
					stored = new List<Contact>();
					databases[database] = stored;
				}
			}
			m_Contacts = new ContactManager(stored);
			m_Lookups = new LookupManager(m_Contacts);
		}

		public void LogOff()
		{
			m_Contacts = null;
			m_Lookups = null;
		}
	}
}

namespace Act.Framework.Contacts
{
	public class ContactManager
	{
		private List<Contact> stored;

		internal ContactManager(List<Contact> stored)
		{
			this.stored = stored;
		}

		// The database's contacts as they are now, in the order they were added
		public ContactList GetContacts(object sortCriteria)
		{
			return new ContactList(new List<Contact>(stored));
		}

		public ContactFieldDescriptor GetContactFieldDescriptor(string name)
		{
			return GetContactFieldDescriptor(name, true);
		}

		public ContactFieldDescriptor GetContactFieldDescriptor(string name, bool realName)
		{
			return new ContactFieldDescriptor(name.Substring(name.IndexOf('.') + 1));
		}

		public Contact CreateContact()
		{
			return new Contact(stored);
		}
	}

	public class ContactList
	{
		private List<Contact> items;

		internal ContactList(List<Contact> items)
		{
			this.items = items;
		}

		public int Count
		{ get { return items.Count; } }

		public Contact this[int index]
		{ get { return items[index]; } }
	}

	public class ContactFields
	{
		private Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

		// null for a field never set
		public object this[string name]
		{
			get
			{
				object value;
				values.TryGetValue(name, out value);
				return value;
			}
			set { values[name] = value; }
		}
	}

	public class Contact
	{
		private List<Contact> stored;
		private Guid m_ID = Guid.NewGuid();
		private ContactFields m_ContactFields = new ContactFields();

		internal Contact(List<Contact> stored)
		{
			this.stored = stored;
		}

		public Guid ID
		{ get { return m_ID; } }

		public ContactFields ContactFields
		{ get { return m_ContactFields; } }

		public string FirstName
		{ get { return (string)m_ContactFields["FIRSTNAME"]; } set { m_ContactFields["FIRSTNAME"] = value; } }

		public string LastName
		{ get { return (string)m_ContactFields["LASTNAME"]; } set { m_ContactFields["LASTNAME"] = value; } }

		// A created contact joins its database at its first Update
		public void Update()
		{
			if (!stored.Contains(this))
				stored.Add(this);
		}
	}

	public class ContactFieldDescriptor
	{
		private string column;

		internal ContactFieldDescriptor(string column)
		{
			this.column = column;
		}

		public object GetValue(Contact contact)
		{
			return contact.ContactFields[column];
		}
	}
}

namespace Act.Framework.Lookups
{
	public enum OperatorEnum
	{
		StartsWith,
		EndsWith,
		Contains,
		DoesNotContain,
		Equal,
		NotEqual
	}

	public enum LogicalOperator
	{
		None,
		And,
		Or
	}

	public class CriteriaColumn
	{
		internal string column;

		internal CriteriaColumn(string column)
		{
			this.column = column;
		}
	}

	public class Criteria
	{
		internal LogicalOperator relation;
		private CriteriaColumn column;
		private OperatorEnum op;
		private string value;

		// The parenthesis counts are always 0 from Act2005DirectoryHelper
		public Criteria(LogicalOperator relation, int openParens, int closeParens, CriteriaColumn column, OperatorEnum op, object value)
		{
			this.relation = relation;
			this.column = column;
			this.op = op;
			this.value = value == null ? "" : value.ToString();
		}

		// Compares the contact's field with the value, ignoring case
		internal bool Matches(Contact contact)
		{
			object field = contact.ContactFields[column.column];
			string text = field == null ? "" : field.ToString();
			switch (op)
			{
				case OperatorEnum.StartsWith:
					return text.StartsWith(value, StringComparison.OrdinalIgnoreCase);
				case OperatorEnum.EndsWith:
					return text.EndsWith(value, StringComparison.OrdinalIgnoreCase);
				case OperatorEnum.Contains:
					return text.IndexOf(value, StringComparison.OrdinalIgnoreCase) >= 0;
				case OperatorEnum.DoesNotContain:
					return text.IndexOf(value, StringComparison.OrdinalIgnoreCase) < 0;
				case OperatorEnum.Equal:
					return string.Equals(text, value, StringComparison.OrdinalIgnoreCase);
				default:
					return !string.Equals(text, value, StringComparison.OrdinalIgnoreCase);
			}
		}
	}

	public class LookupManager
	{
		private ContactManager contacts;

		internal LookupManager(ContactManager contacts)
		{
			this.contacts = contacts;
		}

		public CriteriaColumn GetCriteriaColumn(string table, string column, bool realName)
		{
			return new CriteriaColumn(column);
		}

		public ContactLookup LookupContactsReplace(Criteria[] criteria, bool replace, bool showResults)
		{
			return new ContactLookup(contacts, criteria);
		}
	}

	public class ContactLookup
	{
		private ContactManager contacts;
		private Criteria[] criteria;

		internal ContactLookup(ContactManager contacts, Criteria[] criteria)
		{
			this.contacts = contacts;
			this.criteria = criteria;
		}

		// The contacts that match, each criterion joined to the next by its relation, left to right
		public ContactList GetContacts(object sortCriteria)
		{
			ContactList all = contacts.GetContacts(sortCriteria);
			List<Contact> found = new List<Contact>();
			for (int i = 0; i < all.Count; i++)
			{
				bool match = criteria[0].Matches(all[i]);
				for (int j = 1; j < criteria.Length; j++)
				{
					if (criteria[j - 1].relation == LogicalOperator.Or)
						match = match || criteria[j].Matches(all[i]);
					else
						match = match && criteria[j].Matches(all[i]);
				}
				if (match)
					found.Add(all[i]);
			}
			return new ContactList(found);
		}
	}
}
