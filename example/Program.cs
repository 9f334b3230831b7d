/*
 * Shows the helper used through its interfaces: it opens a database, adds three contacts, lists
 * all of them and then those of one company, and reads, changes and writes back one contact found
 * by its ID.
 */
using System;
using Act2005DirectoryHelper;

// A caller's part, through ActDatabase as a COM client would use it
class Program
{
	static void Main()
	{
		IActDatabase db = new ActDatabase();
		db.Open("Example", "Admin", "");

		Create(db, "Ann", "Lee", "Contoso", "1 Main St");
		Create(db, "Bob", "Ray", "Fabrikam", "9 Oak Ave");
		IActContact carl = Create(db, "Carl", "Moss", "Contoso", "5 Elm Rd");

		// An empty filter array makes the list hold every contact, so the count and the walk below
		// cover all of them.
		db.SetFilter(new IActFilter[0]);
		Console.WriteLine("All contacts: " + db.GetContactCount());
		Print(db);

		ActFilter filter = new ActFilter();
		filter.Field = "COMPANYNAME";
		filter.Condition = ConditionType.isexactly;
		// The match ignores case, so contoso also picks out the contacts stored as Contoso.
		filter.Value = "contoso";
		db.SetFilter(new IActFilter[] { filter });
		Console.WriteLine("Company is exactly contoso: " + db.GetContactCount());
		Print(db);

		IActContact fetched = db.GetContact(carl.ID);
		Console.WriteLine("Fetched by ID: " + fetched.FirstName + " " + fetched.LastName);
		fetched.Company = "Northwind";
		fetched.BusinessAddress = "7 Pine Ln";
		db.UpdateContact(fetched);
		IActContact updated = db.GetContact(carl.ID);
		Console.WriteLine("Updated: " + updated.FullName + " | " + updated.Company + " | " + updated.BusinessAddress);

		db.Close();
	}

	static IActContact Create(IActDatabase db, string first, string last, string company, string address)
	{
		ActContact contact = new ActContact();
		contact.FirstName = first;
		contact.LastName = last;
		contact.FullName = first + " " + last;
		contact.Company = company;
		contact.BusinessAddress = address;
		return db.CreateContact(contact);
	}

	static void Print(IActDatabase db)
	{
		// GetFirstContact restarts the walk over the current list and GetNextContact gives null
		// after the last contact, which ends the loop.
		for (IActContact c = db.GetFirstContact(); c != null; c = db.GetNextContact())
			Console.WriteLine("  " + c.FullName + " | " + c.Company + " | " + c.BusinessAddress);
	}
}
