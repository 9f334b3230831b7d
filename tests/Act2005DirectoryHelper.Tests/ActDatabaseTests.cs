/*
 * Checks ActDatabase through its public methods: opening by name, counting, walking the list,
 * creating, fetching and updating by ID, and filtering with each condition and with And or Or.
 * Some tests seed contacts directly through ActFramework under ACT!'s own field names, so the
 * reading side is checked against raw stored fields and not only against what CreateContact wrote.
 * Filter sets the filter, then walks the list and collects the first names into one
 * space-separated string for comparing.
 */
using System;
using Act.Framework;
using Act.Framework.Contacts;
using Act2005DirectoryHelper;
using Xunit;

// Each test opens its own database name: the stand-in keeps them for the whole run
public class ActDatabaseTests
{
	/// <summary>
	/// Open must report success, so a failed open stops the test here rather than in a later call.
	/// </summary>
	static ActDatabase Open(string name)
	{
		ActDatabase db = new ActDatabase();
		Assert.True(db.Open(name, "user", "password"));
		return db;
	}

	/// <summary>
	/// Only the first name and company are set; every other field is left unset.
	/// </summary>
	static IActContact Create(ActDatabase db, string first, string company)
	{
		ActContact contact = new ActContact();
		contact.FirstName = first;
		contact.Company = company;
		return db.CreateContact(contact);
	}

	// Stores a contact as ACT! would hold it, with its fields named as in ACT!
	static void Store(string name, string first, params string[] fields)
	{
		ActFramework act = new ActFramework();
		act.LogOn(name, "user", "password");
		Contact contact = act.Contacts.CreateContact();
		contact.FirstName = first;
		// The arguments come in pairs, a field name at each even index and its value right after
		// it, so the count must be even.
		for (int i = 0; i < fields.Length; i += 2)
			contact.ContactFields[fields[i]] = fields[i + 1];
		// Update is what adds the new contact to the named database, where a later Open of the
		// same name finds it.
		contact.Update();
		act.LogOff();
	}

	[Fact]
	public void OpenGivesTheNamedDatabaseAfterClose()
	{
		ActDatabase db = Open("Open");
		Create(db, "Ann", "Contoso");
		db.Close();

		ActDatabase again = Open("Open");
		// Ann is still there after Close and a reopen, while a name never used opens with no
		// contacts, so GetFirstContact gives null.
		Assert.Equal("Ann", again.GetFirstContact().FirstName);
		again.Close();
		Assert.Null(Open("OpenOther").GetFirstContact());
	}

	[Fact]
	public void CountIsTheContactsInTheList()
	{
		Store("Count", "Ann");
		Store("Count", "Bob");
		Store("Count", "Carl");
		// No filter is set after Open, so the count covers every stored contact.
		Assert.Equal(3, Open("Count").GetContactCount());
	}

	[Fact]
	public void WalkReadsEachContactAndEndsInNull()
	{
		Store("Walk", "Ann", "BUSINESS_LINE1", "1 Main St", "BUSINESS_LINE2", "", "BUSINESS_LINE3", "Suite 4",
			"HOME_LINE2", "Flat 2", "HOME_LINE3", "Back Lane");
		Store("Walk", "Bob", "BUSINESS_LINE2", "Unit 9");
		ActDatabase db = Open("Walk");

		IActContact first = db.GetFirstContact();
		Assert.Equal("1 Main St, Suite 4", first.BusinessAddress);
		Assert.Equal("Flat 2, Back Lane", first.HomeAddress);
		// A company that was never set reads as an empty string, not null.
		Assert.Equal("", first.Company);
		IActContact second = db.GetNextContact();
		Assert.Equal("Bob", second.FirstName);
		Assert.Equal("Unit 9", second.BusinessAddress);
		Assert.Null(db.GetNextContact());
	}

	[Fact]
	public void CreateStoresTheFieldsUnderANewID()
	{
		ActDatabase db = Open("Create");
		ActContact contact = new ActContact();
		contact.FirstName = "Ann";
		contact.LastName = "Lee";
		contact.FullName = "Ann Lee";
		contact.Company = "Contoso";
		contact.BusinessAddress = "1 Main St";
		contact.BusinessCity = "Leeds";
		contact.HomeAddress = "2 Home Rd";
		contact.HomeCity = "York";
		contact.TelephoneBusiness = "111";
		contact.TelephoneHome = "222";
		contact.TelephoneMobile = "333";
		contact.BusinessEmail = "ann@contoso.com";
		contact.HomeEmail = "ann@home.net";
		contact.TelephoneFax = "444";
		contact.Title = "Buyer";

		IActContact created = db.CreateContact(contact);
		// The new ID is a string that parses as a GUID other than the empty one.
		Assert.NotEqual(Guid.Empty, Guid.Parse(created.ID));
		// Each of the fifteen properties set above reads back unchanged from the contact that
		// CreateContact returns.
		Assert.Equal(new string[] { "Ann", "Lee", "Ann Lee", "Contoso", "1 Main St", "Leeds", "2 Home Rd", "York", "111", "222", "333", "ann@contoso.com", "ann@home.net", "444", "Buyer" },
			new string[] { created.FirstName, created.LastName, created.FullName, created.Company, created.BusinessAddress, created.BusinessCity,
				created.HomeAddress, created.HomeCity, created.TelephoneBusiness, created.TelephoneHome, created.TelephoneMobile, created.BusinessEmail, created.HomeEmail,
				created.TelephoneFax, created.Title });
	}

	[Fact]
	public void GetContactFindsByIDOrGivesNull()
	{
		ActDatabase db = Open("Get");
		Create(db, "Ann", "Contoso");
		IActContact bob = Create(db, "Bob", "Fabrikam");

		Assert.Equal("Bob", db.GetContact(bob.ID).FirstName);
		// A fresh GUID matches no contact, so GetContact answers null.
		Assert.Null(db.GetContact(Guid.NewGuid().ToString()));
	}

	[Fact]
	public void UpdateWritesTheChangeOrGivesFalse()
	{
		ActDatabase db = Open("Update");
		IActContact ann = Create(db, "Ann", "Contoso");
		ann.Company = "Northwind";
		ann.BusinessAddress = "7 Pine Ln";

		Assert.True(db.UpdateContact(ann));
		IActContact read = db.GetContact(ann.ID);
		Assert.Equal("Northwind", read.Company);
		Assert.Equal("7 Pine Ln", read.BusinessAddress);

		// Giving the contact an unknown ID makes UpdateContact answer false instead of writing
		// anything.
		ann.ID = Guid.NewGuid().ToString();
		Assert.False(db.UpdateContact(ann));

		// Lines joined on reading go back as one line, not repeated
		Store("UpdateLines", "Bob", "BUSINESS_LINE1", "1 Main St", "BUSINESS_LINE3", "Suite 4", "HOME_LINE1", "2 Home Rd", "HOME_LINE2", "Flat 2");
		db = Open("UpdateLines");
		IActContact bob = db.GetFirstContact();
		// Bob goes back unchanged, so what is written is exactly the joined address text that was
		// just read.
		Assert.True(db.UpdateContact(bob));
		read = db.GetContact(bob.ID);
		// Reading joins BUSINESS_LINE1 and BUSINESS_LINE3 into 1 Main St, Suite 4, and after the
		// write the same text reads back, not the parts joined twice.
		Assert.Equal("1 Main St, Suite 4", read.BusinessAddress);
		Assert.Equal("2 Home Rd, Flat 2", read.HomeAddress);
	}

	/// <summary>
	/// The four companies let each condition pick a different set: Contoso and Contoso Ltd share a
	/// prefix, and only Northwind contains wind.
	/// </summary>
	static ActDatabase OpenFourCompanies(string name)
	{
		ActDatabase db = Open(name);
		Create(db, "Ann", "Contoso");
		Create(db, "Bob", "Contoso Ltd");
		Create(db, "Carl", "Fabrikam");
		Create(db, "Dora", "Northwind");
		return db;
	}

	/// <summary>
	/// In these tests End goes on the last or only filter, and And or Or on a filter that another
	/// one follows.
	/// </summary>
	static ActFilter Where(string field, ConditionType condition, string value, LogicalOperatorType relation)
	{
		ActFilter filter = new ActFilter();
		filter.Field = field;
		filter.Condition = condition;
		filter.Value = value;
		filter.LogicalOperator = relation;
		return filter;
	}

	// The first names in the list after the filter, walked as a caller would
	static string Filter(ActDatabase db, params IActFilter[] filters)
	{
		db.SetFilter(filters);
		string names = "";
		for (IActContact contact = db.GetFirstContact(); contact != null; contact = db.GetNextContact())
			names += contact.FirstName + " ";
		// Trim drops the trailing space, and a filter that matches nothing gives an empty string.
		return names.Trim();
	}

	[Fact]
	public void EachConditionGivesTheContactsItShould()
	{
		ActDatabase db = OpenFourCompanies("Conditions");
		// Case is ignored throughout: startswith con takes Contoso and Contoso Ltd, endswith LTD
		// takes only Contoso Ltd, and isnot contoso keeps Contoso Ltd because it is not an exact
		// match.
		Assert.Equal("Ann Bob", Filter(db, Where("COMPANYNAME", ConditionType.startswith, "con", LogicalOperatorType.End)));
		Assert.Equal("Bob", Filter(db, Where("COMPANYNAME", ConditionType.endswith, "LTD", LogicalOperatorType.End)));
		Assert.Equal("Dora", Filter(db, Where("COMPANYNAME", ConditionType.contains, "wind", LogicalOperatorType.End)));
		Assert.Equal("Carl Dora", Filter(db, Where("COMPANYNAME", ConditionType.doesnotcontain, "contoso", LogicalOperatorType.End)));
		Assert.Equal("Ann", Filter(db, Where("COMPANYNAME", ConditionType.isexactly, "contoso", LogicalOperatorType.End)));
		Assert.Equal("Bob Carl Dora", Filter(db, Where("COMPANYNAME", ConditionType.isnot, "contoso", LogicalOperatorType.End)));
	}

	[Fact]
	public void AndNeedsBothFiltersOrEither()
	{
		ActDatabase db = OpenFourCompanies("AndOr");
		// First names containing o are Bob and Dora and companies containing contoso belong to Ann
		// and Bob, so And leaves Bob while Or gives Ann, Bob and Dora.
		Assert.Equal("Bob", Filter(db, Where("FIRSTNAME", ConditionType.contains, "o", LogicalOperatorType.And),
			Where("COMPANYNAME", ConditionType.contains, "contoso", LogicalOperatorType.End)));
		Assert.Equal("Ann Bob Dora", Filter(db, Where("FIRSTNAME", ConditionType.contains, "o", LogicalOperatorType.Or),
			Where("COMPANYNAME", ConditionType.contains, "contoso", LogicalOperatorType.End)));
	}

	[Fact]
	public void EmptyFilterBringsEveryContactBack()
	{
		ActDatabase db = OpenFourCompanies("NoFilter");
		// The Fabrikam filter leaves one contact, then an empty filter list brings all four back
		// in the order they were created.
		Filter(db, Where("COMPANYNAME", ConditionType.isexactly, "Fabrikam", LogicalOperatorType.End));
		Assert.Equal(1, db.GetContactCount());
		Assert.Equal("Ann Bob Carl Dora", Filter(db));
		Assert.Equal(4, db.GetContactCount());
	}
}
