/*
 * Wraps an Act.Framework contact database behind COM-visible interfaces so callers can read,
 * filter and create contacts as flat string records. ActDatabase logs on through its own
 * ActFramework instance, keeps a current ContactList and a cursor, and turns each framework
 * Contact into an ActContact by reading named TBL_CONTACT fields. SetFilter converts an array of
 * ActFilter conditions into lookup Criteria and replaces the current list with the result.
 * CreateContact goes the other way, copying an ActContact's values into a new framework contact
 * and saving it. Open must be called first; GetFirstContact should come before GetNextContact, and
 * Close ends the session.
 */
using System.Runtime.InteropServices;
using Act.Framework;
using Act.Framework.Lookups;

namespace Act2005DirectoryHelper
{
	/// <summary>
	/// The fixed Guid gives the interface a stable identity for COM clients. Open must run before
	/// any other member, because it creates the contact list that counting, iteration and SetFilter
	/// work from.
	/// </summary>
	[GuidAttribute("BCD2573D-904F-4a78-B5A4-682A383931CF")]
	public interface IActDatabase
	{
		bool Open(string name, string username, string password);
		void Close();

		int GetContactCount();
		IActContact GetFirstContact();
		IActContact GetNextContact();
		IActContact GetContact(string ID);

		void SetFilter(IActFilter[] cFilter);

		IActContact CreateContact(IActContact contact);
		bool UpdateContact(IActContact contact);

	}

	/// <summary>
	/// A flat record with one string per contact field; ActDatabase fills it when reading and reads
	/// it when creating.
	/// </summary>
	[GuidAttribute("185EB8E8-A97F-4e00-A2D6-02AD09883A4E")]
	public interface IActContact
	{
		string ID
		{
			get;
			set;
		}

		string FirstName
		{
			get;
			set;
		}

		string LastName
		{
			get;
			set;
		}

		string FullName
		{
			get;
			set;
		}

		string Assistant
		{
			get;
			set;
		}

		string Company
		{
			get;
			set;
		}

		string HomeCity
		{
			get;
			set;
		}

		string HomeProvinceState
		{
			get;
			set;
		}

		string HomePostalCode
		{
			get;
			set;
		}

		string HomeCountry
		{
			get;
			set;
		}

		string HomeAddress
		{
			get;
			set;
		}

		string BusinessAddress
		{
			get;
			set;
		}

		string BusinessCity
		{
			get;
			set;
		}

		string BusinessProvinceState
		{
			get;
			set;
		}

		string BusinessPostalCode
		{
			get;
			set;
		}

		string BusinessCountry
		{
			get;
			set;
		}

		string Department
		{
			get;
			set;
		}

		string Office
		{
			get;
			set;
		}

		string Title
		{
			get;
			set;
		}

		string Manager
		{
			get;
			set;
		}

		string TelephoneBusiness
		{
			get;
			set;
		}

		string TelephoneFax
		{
			get;
			set;
		}

		string TelephoneHome
		{
			get;
			set;
		}

		string TelephoneMobile
		{
			get;
			set;
		}

		string TelephoneNumber
		{
			get;
			set;
		}

		string TelephonePager
		{
			get;
			set;
		}

		string BusinessEmail
		{
			get;
			set;
		}

		string HomeEmail
		{
			get;
			set;
		}
	}

	/// <summary>
	/// Plain property bag with no validation, so any value may be null. ActDatabase never reads or
	/// writes Assistant, Office or TelephoneNumber, so these stay null on records it returns.
	/// </summary>
	[GuidAttribute("A6F100D2-1E24-4747-A602-38EC8F1439E3")]
	public class ActContact:IActContact
	{
		private string m_ID;
		private string m_FirstName;
		private string m_LastName;
		private string m_FullName;
		private string m_Assistant;
		private string m_Company;
		private string m_HomeAddress;
		private string m_HomeCity;
		private string m_HomeProvinceState;
		private string m_HomePostalCode;
		private string m_HomeCountry;
		private string m_BusinessAddress;
		private string m_BusinessCity;
		private string m_BusinessProvinceState;
		private string m_BusinessPostalCode;
		private string m_BusinessCountry;
		private string m_Department;
		private string m_Office;
		private string m_Title;
		private string m_Manager;
		private string m_TelephoneBusiness;
		private string m_TelephoneFax;
		private string m_TelephoneHome;
		private string m_TelephoneMobile;
		private string m_TelephoneNumber;
		private string m_TelephonePager;
		private string m_BusinessEmail;
		private string m_HomeEmail;

		public string ID
		{ get { return m_ID; } set { m_ID = value; } }

		public string FirstName
		{ get { return m_FirstName; } set { m_FirstName = value; } }

		public string LastName
		{ get { return m_LastName; } set { m_LastName = value; } }

		public string FullName
		{ get { return m_FullName; } set { m_FullName = value; } }

		public string Assistant
		{ get { return m_Assistant; } set { m_Assistant = value; } }

		public string Company
		{ get { return m_Company; } set { m_Company = value; } }

		public string HomeAddress
		{ get { return m_HomeAddress; } set { m_HomeAddress = value; } }

		public string HomeCity
		{ get { return m_HomeCity; } set { m_HomeCity = value; } }

		public string HomeProvinceState
		{ get { return m_HomeProvinceState; } set { m_HomeProvinceState = value; } }

		public string HomePostalCode
		{ get { return m_HomePostalCode; } set { m_HomePostalCode = value; } }

		public string HomeCountry
		{ get { return m_HomeCountry; } set { m_HomeCountry = value; } }

		public string BusinessAddress
		{ get { return m_BusinessAddress; } set { m_BusinessAddress = value; } }

		public string BusinessCity
		{ get { return m_BusinessCity; } set { m_BusinessCity = value; } }

		public string BusinessProvinceState
		{ get { return m_BusinessProvinceState; } set { m_BusinessProvinceState = value; } }

		public string BusinessPostalCode
		{ get { return m_BusinessPostalCode; } set { m_BusinessPostalCode = value; } }

		public string BusinessCountry
		{ get { return m_BusinessCountry; } set { m_BusinessCountry = value; } }

		public string Department
		{ get { return m_Department; } set { m_Department = value; } }

		public string Office
		{ get { return m_Office; } set { m_Office = value; } }

		public string Title
		{ get { return m_Title; } set { m_Title = value; } }

		public string Manager
		{ get { return m_Manager; } set { m_Manager = value; } }

		public string TelephoneBusiness
		{ get { return m_TelephoneBusiness; } set { m_TelephoneBusiness = value; } }

		public string TelephoneFax
		{ get { return m_TelephoneFax; } set { m_TelephoneFax = value; } }

		public string TelephoneHome
		{ get { return m_TelephoneHome; } set { m_TelephoneHome = value; } }

		public string TelephoneMobile
		{ get { return m_TelephoneMobile; } set { m_TelephoneMobile = value; } }

		public string TelephoneNumber
		{ get { return m_TelephoneNumber; } set { m_TelephoneNumber = value; } }

		public string TelephonePager
		{ get { return m_TelephonePager; } set { m_TelephonePager = value; } }

		public string BusinessEmail
		{ get { return m_BusinessEmail; } set { m_BusinessEmail = value; } }

		public string HomeEmail
		{ get { return m_HomeEmail; } set { m_HomeEmail = value; } }
	}

	/// <summary>
	/// SetFilter maps each value to an OperatorEnum: isexactly becomes Equal and isnot becomes
	/// NotEqual; the others map to the operator of the same name.
	/// </summary>
	public enum ConditionType:int
	{
		startswith = 0,
		endswith = 1,
		contains = 2,
		doesnotcontain = 3,
		isexactly = 4,
		isnot = 5
	};

	/// <summary>
	/// In SetFilter, End gives the criterion a relation of None, just as being the last filter in
	/// the array does.
	/// </summary>
	public enum LogicalOperatorType:int
	{
		And	=	0,
		Or	=	1,
		End	=	2,
	};

	/// <summary>
	/// One condition for SetFilter: Field is passed as a column name of the TBL_CONTACT table, and
	/// Value is the text it is compared with.
	/// </summary>
	[GuidAttribute("404991EB-71CF-42ee-9A53-576768613427")]
	public interface IActFilter
	{
		ConditionType Condition
		{
			get;
			set;
		}

		string Field
		{
			get;
			set;
		}

		string Value
		{
			get;
			set;
		}

		LogicalOperatorType LogicalOperator
		{
			get;
			set;
		}
	}

	/// <summary>
	/// A new ActFilter starts as startswith with And, because both enums have those members at
	/// zero.
	/// </summary>
	[GuidAttribute("9416BD8A-62F0-427b-8CD9-3A7220B65792")]
	public class ActFilter:IActFilter
	{
		private ConditionType m_Condition;

		public ConditionType Condition
		{
			get
			{
				return m_Condition;
			}
			set  
			{
				m_Condition = value;
			}
        }

		private string m_Field;

		public string Field
		{
			get
			{
				return m_Field;
			}
			set  
			{
				m_Field = value;
			}
        }

		private string m_Value;

		public string Value
		{
			get
			{
				return m_Value;
			}
			set  
			{
				m_Value = value;
			}
        }

		private LogicalOperatorType m_LogicalOperator;

		public LogicalOperatorType LogicalOperator
		{
			get
			{
				return m_LogicalOperator;
			}
			set  
			{
				m_LogicalOperator = value;
			}
        }
    }

	[GuidAttribute("53FA7B28-859D-4ddb-BDEA-F6208B1AA31F")]
	public partial class ActDatabase:IActDatabase
	{
		/// <summary>
		/// Created with the object, so each ActDatabase has its own framework session.
		/// </summary>
		ActFramework act = new ActFramework();
		/// <summary>
		/// Set only by Open; CreateContact uses it, so CreateContact before Open has nothing to
		/// create through.
		/// </summary>
		Act.Framework.Contacts.ContactManager contacts;
		/// <summary>
		/// The current contact set: every contact after Open or an empty SetFilter, otherwise the
		/// last lookup result.
		/// </summary>
		Act.Framework.Contacts.ContactList cList;
		/// <summary>
		/// Index in cList of the contact last returned; reset to 0 by Open and SetFilter.
		/// </summary>
		int CurrentContactItem;

		/// <summary>
		/// Logs on, loads every contact by passing null to GetContacts, and rewinds the cursor. It
		/// returns true whenever LogOn returns without throwing.
		/// </summary>
		public bool Open(string name, string username, string password)
		{
			act.LogOn(name, username, password); 

			contacts = act.Contacts;
			cList = act.Contacts.GetContacts(null);
			CurrentContactItem = 0;
			return true;
		}

		/// <summary>
		/// Only logs off; cList and the cursor keep their old values.
		/// </summary>
		public void Close()
		{
			act.LogOff();
		}

		/// <summary>
		/// Counts the current list, so after SetFilter this is the number of matches, not the
		/// database total.
		/// </summary>
		public int GetContactCount()
		{
			return cList.Count;
		}

		/// <summary>
		/// Turns a field value into text, with null becoming an empty string, so fields read
		/// through it are never null.
		/// </summary>
		private string GetValue(object oValue)
		{
			if (oValue != null)
				return oValue.ToString();
			return "";
		}

		/// <summary>
		/// Builds a new ActContact by looking up a descriptor for each TBL_CONTACT column and
		/// reading that column from the contact. FirstName and LastName are copied straight from
		/// the contact, so unlike the other fields they are not passed through GetValue.
		/// </summary>
		private ActContact GetContactInfo(Act.Framework.Contacts.Contact contact)
		{
			string AddrLine = "";
			string JoinedAddr = "";
			ActContact cInfo = new ActContact();

			cInfo.ID = contact.ID.ToString();
			cInfo.FirstName = contact.FirstName;
			cInfo.LastName = contact.LastName;
			Act.Framework.Contacts.ContactFieldDescriptor fieldDesc;

			fieldDesc = act.Contacts.GetContactFieldDescriptor("TBL_CONTACT.FULLNAME", true);
			cInfo.FullName = GetValue(fieldDesc.GetValue(contact));
			fieldDesc = act.Contacts.GetContactFieldDescriptor("TBL_CONTACT.HOME_PHONE", true);
			cInfo.TelephoneHome = GetValue(fieldDesc.GetValue(contact));
			fieldDesc = act.Contacts.GetContactFieldDescriptor("TBL_CONTACT.MOBILE_PHONE", true);
			cInfo.TelephoneMobile = GetValue(fieldDesc.GetValue(contact));
			fieldDesc = act.Contacts.GetContactFieldDescriptor("TBL_CONTACT.PAGER_PHONE", true);
			cInfo.TelephonePager = GetValue(fieldDesc.GetValue(contact));
			fieldDesc = act.Contacts.GetContactFieldDescriptor("TBL_CONTACT.BUSINESS_PHONE", true);
			cInfo.TelephoneBusiness = GetValue(fieldDesc.GetValue(contact));
			fieldDesc = act.Contacts.GetContactFieldDescriptor("TBL_CONTACT.FAX_PHONE", true);
			cInfo.TelephoneFax = GetValue(fieldDesc.GetValue(contact));
			// Business Address		
			fieldDesc = act.Contacts.GetContactFieldDescriptor("TBL_CONTACT.BUSINESS_CITY");
			cInfo.BusinessCity = GetValue(fieldDesc.GetValue(contact));
			// Non-empty address lines are joined with ", " and empty ones skipped: LINE1 "12 Main
			// St", LINE2 "" and LINE3 "Suite 4" give "12 Main St, Suite 4".
			fieldDesc = act.Contacts.GetContactFieldDescriptor("TBL_CONTACT.BUSINESS_LINE1");
			AddrLine = GetValue(fieldDesc.GetValue(contact));
			if (AddrLine.Length > 0)
				JoinedAddr += AddrLine;

			fieldDesc = act.Contacts.GetContactFieldDescriptor("TBL_CONTACT.BUSINESS_LINE2");
			AddrLine = GetValue(fieldDesc.GetValue(contact));
			if (AddrLine.Length > 0)
			{
				if (JoinedAddr.Length > 0)
					JoinedAddr += ", ";
				JoinedAddr += AddrLine;
			}

			fieldDesc = act.Contacts.GetContactFieldDescriptor("TBL_CONTACT.BUSINESS_LINE3", true);
			AddrLine = GetValue(fieldDesc.GetValue(contact));
			if (AddrLine.Length > 0)
			{
				if (JoinedAddr.Length > 0)
					JoinedAddr += ", ";
				JoinedAddr += AddrLine;
			}

			cInfo.BusinessAddress = JoinedAddr;
			fieldDesc = act.Contacts.GetContactFieldDescriptor("TBL_CONTACT.BUSINESS_POSTALCODE", true);
			cInfo.BusinessPostalCode = GetValue(fieldDesc.GetValue(contact));
			fieldDesc = act.Contacts.GetContactFieldDescriptor("TBL_CONTACT.BUSINESS_STATE", true);
			cInfo.BusinessProvinceState = GetValue(fieldDesc.GetValue(contact));
			fieldDesc = act.Contacts.GetContactFieldDescriptor("TBL_CONTACT.BUSINESS_COUNTRYNAME", true);
			cInfo.BusinessCountry = GetValue(fieldDesc.GetValue(contact));

			// home address
			fieldDesc = act.Contacts.GetContactFieldDescriptor("TBL_CONTACT.HOME_CITY", true);
			cInfo.HomeCity = GetValue(fieldDesc.GetValue(contact));
			fieldDesc = act.Contacts.GetContactFieldDescriptor("TBL_CONTACT.HOME_LINE1");
			AddrLine = GetValue(fieldDesc.GetValue(contact));
			// JoinedAddr still holds the business address here; without this reset the home lines
			// would be appended to it.
			JoinedAddr = "";
			if (AddrLine.Length > 0)
				JoinedAddr += AddrLine;

			fieldDesc = act.Contacts.GetContactFieldDescriptor("TBL_CONTACT.HOME_LINE2");
			AddrLine = GetValue(fieldDesc.GetValue(contact));
			if (AddrLine.Length > 0)
			{
				if (JoinedAddr.Length > 0)
					JoinedAddr += ", ";
				JoinedAddr += AddrLine;
			}

			fieldDesc = act.Contacts.GetContactFieldDescriptor("TBL_CONTACT.HOME_LINE3");
			AddrLine = GetValue(fieldDesc.GetValue(contact));
			if (AddrLine.Length > 0)
			{
				if (JoinedAddr.Length > 0)
					JoinedAddr += ", ";
				JoinedAddr += AddrLine;
			}


			cInfo.HomeAddress = JoinedAddr;
			fieldDesc = act.Contacts.GetContactFieldDescriptor("TBL_CONTACT.HOME_POSTALCODE", true);
			cInfo.HomePostalCode = GetValue(fieldDesc.GetValue(contact));
			fieldDesc = act.Contacts.GetContactFieldDescriptor("TBL_CONTACT.HOME_STATE", true);
			cInfo.HomeProvinceState = GetValue(fieldDesc.GetValue(contact));
			fieldDesc = act.Contacts.GetContactFieldDescriptor("TBL_CONTACT.HOME_COUNTRYNAME", true);
			cInfo.HomeCountry = GetValue(fieldDesc.GetValue(contact));


			fieldDesc = act.Contacts.GetContactFieldDescriptor("TBL_CONTACT.COMPANYNAME", true);
			cInfo.Company = GetValue(fieldDesc.GetValue(contact));

			fieldDesc = act.Contacts.GetContactFieldDescriptor("TBL_CONTACT.DEPARTMENT", true);
			cInfo.Department = GetValue(fieldDesc.GetValue(contact));

			fieldDesc = act.Contacts.GetContactFieldDescriptor("TBL_CONTACT.JOBTITLE", true);
			cInfo.Title = GetValue(fieldDesc.GetValue(contact));
			fieldDesc = act.Contacts.GetContactFieldDescriptor("TBL_CONTACT.MANAGERUSERNAME", true);
			cInfo.Manager = GetValue(fieldDesc.GetValue(contact));

			fieldDesc = act.Contacts.GetContactFieldDescriptor("TBL_CONTACT.BUSINESS_EMAIL", true);
			cInfo.BusinessEmail = GetValue(fieldDesc.GetValue(contact));
			fieldDesc = act.Contacts.GetContactFieldDescriptor("TBL_CONTACT.PERSONAL_EMAIL", true);
			cInfo.HomeEmail = GetValue(fieldDesc.GetValue(contact));

			return (cInfo);
		}

		/// <summary>
		/// Returns null for an empty list; otherwise rewinds the cursor to 0 and builds a fresh
		/// ActContact from the first entry.
		/// </summary>
		public IActContact GetFirstContact()
		{
			if (cList.Count == 0)
				return null;

			CurrentContactItem = 0;

			return GetContactInfo(cList[0]);
		}

		/// <summary>
		/// Stops once the cursor is on the last index: with 3 contacts, GetFirstContact gives index
		/// 0, the next two calls give 1 and 2, and a further call gives null. Right after Open or
		/// SetFilter the cursor is already 0, so calling this without GetFirstContact starts at
		/// index 1.
		/// </summary>
		public IActContact GetNextContact()
		{
			if (CurrentContactItem >= (cList.Count - 1))
				return null;

			CurrentContactItem++;

			return GetContactInfo(cList[CurrentContactItem]);
		}

		/// <summary>
		/// Replaces the current list with the contacts matching the filters and rewinds the cursor.
		/// </summary>
		public void SetFilter(IActFilter[] cFilter)
		{
			// An empty array clears filtering, reloading every contact just as Open does.
			if (cFilter.Length == 0)
			{
				cList = act.Contacts.GetContacts(null);
				CurrentContactItem = 0;
				return;
			}
			CriteriaColumn criteriaColumn = null;
			// Declared outside the loop and the switch has no default, so a Condition outside
			// ConditionType keeps the previous filter's operator, or StartsWith for the first
			// filter.
			OperatorEnum eOperator = OperatorEnum.StartsWith;
			int i = 0;
			Act.Framework.Lookups.LogicalOperator relation;
			Criteria[] criteriaArray = new Criteria[cFilter.Length];

			foreach (IActFilter filter in cFilter)
			{
				switch (filter.Condition)
				{
					case ConditionType.startswith:
						eOperator = OperatorEnum.StartsWith;
						break;
					case ConditionType.endswith:
						eOperator = OperatorEnum.EndsWith;
						break;
					case ConditionType.contains:
						eOperator = OperatorEnum.Contains;
						break;
					case ConditionType.doesnotcontain:
						eOperator = OperatorEnum.DoesNotContain;
						break;
					case ConditionType.isexactly:
						eOperator = OperatorEnum.Equal;
						break;
					case ConditionType.isnot:
						eOperator = OperatorEnum.NotEqual;
						break;
				}
				criteriaColumn = act.Lookups.GetCriteriaColumn("TBL_CONTACT", filter.Field, true);
				// Each filter's own LogicalOperator sets the relation of its criterion, but the
				// last filter always gets None. Any value other than Or or End becomes And. For
				// example, filters with And, Or and And give the relations And, Or and None.
				if ((i+1) == cFilter.Length || filter.LogicalOperator == LogicalOperatorType.End)
					relation = Act.Framework.Lookups.LogicalOperator.None;
				else if (filter.LogicalOperator == LogicalOperatorType.Or)
					relation = Act.Framework.Lookups.LogicalOperator.Or;
				else if (filter.LogicalOperator == LogicalOperatorType.And)
					relation = Act.Framework.Lookups.LogicalOperator.And;
				else
					relation = Act.Framework.Lookups.LogicalOperator.And;
				// Criteria are stored in the same order as the filters, so the array order decides
				// how the relations chain.
				criteriaArray[i] = new Criteria(relation, 0, 0, criteriaColumn, eOperator, filter.Value);
				i++;
			}

			// The lookup result becomes cList, so later count and iteration calls see only the
			// matches.
			Act.Framework.Lookups.ContactLookup lookup = act.Lookups.LookupContactsReplace(criteriaArray, true, true);
			cList = lookup.GetContacts(null);
			this.CurrentContactItem = 0;
		}

		/// <summary>
		/// Creates an empty framework contact, fills and saves it through _UpdateContact, and then
		/// returns the stored contact by passing the new ID to GetContact.
		/// </summary>
		public IActContact CreateContact(IActContact contact)
		{
			Act.Framework.Contacts.Contact newcontact = contacts.CreateContact();

			this._UpdateContact(newcontact, contact);

			return GetContact(newcontact.ID.ToString());
		}

		/// <summary>
		/// Copies the ActContact's values onto the framework contact and saves them with Update.
		/// The write keys leave out the "TBL_CONTACT." prefix that the read side uses. It returns
		/// true whenever Update returns without throwing.
		/// </summary>
		private bool  _UpdateContact(Act.Framework.Contacts.Contact newContact, IActContact contact)
		{
			newContact.FirstName = contact.FirstName;
			newContact.LastName = contact.LastName;
			newContact.ContactFields["FULLNAME"] = contact.FullName;
			newContact.ContactFields["HOME_PHONE"] = contact.TelephoneHome;
			newContact.ContactFields["MOBILE_PHONE"] = contact.TelephoneMobile;
			newContact.ContactFields["PAGER_PHONE"] = contact.TelephonePager;
			newContact.ContactFields["BUSINESS_PHONE"] = contact.TelephoneBusiness;
			newContact.ContactFields["FAX_PHONE"] = contact.TelephoneFax;
			newContact.ContactFields["BUSINESS_CITY"] = contact.BusinessCity;
			newContact.ContactFields["BUSINESS_LINE1"] = contact.BusinessAddress;
			newContact.ContactFields["BUSINESS_LINE2"] = "";
			newContact.ContactFields["BUSINESS_LINE3"] = "";
			newContact.ContactFields["BUSINESS_POSTALCODE"] = contact.BusinessPostalCode;
			newContact.ContactFields["BUSINESS_STATE"] = contact.BusinessProvinceState;
			newContact.ContactFields["BUSINESS_COUNTRYNAME"] = contact.BusinessCountry;
			newContact.ContactFields["HOME_CITY"] = contact.HomeCity;
			newContact.ContactFields["HOME_LINE1"] = contact.HomeAddress;
			newContact.ContactFields["HOME_LINE2"] = "";
			newContact.ContactFields["HOME_LINE3"] = "";
			newContact.ContactFields["HOME_POSTALCODE"] = contact.HomePostalCode;
			newContact.ContactFields["HOME_STATE"] = contact.HomeProvinceState;
			newContact.ContactFields["HOME_COUNTRYNAME"] = contact.HomeCountry;
			newContact.ContactFields["COMPANYNAME"] = contact.Company;
			newContact.ContactFields["DEPARTMENT"] = contact.Department;
			newContact.ContactFields["JOBTITLE"] = contact.Title;
			newContact.ContactFields["MANAGERUSERNAME"] = contact.Manager;
			newContact.ContactFields["BUSINESS_EMAIL"] = contact.BusinessEmail;
			newContact.ContactFields["PERSONAL_EMAIL"] = contact.HomeEmail;
			
			// Nothing is stored until this call, so any field set above is lost if Update throws.
			newContact.Update();
			return (true);
		}
	}
}
