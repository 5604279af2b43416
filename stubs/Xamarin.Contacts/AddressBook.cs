// Stand-in for Xamarin.Contacts (not served by any registry here): it reads the contacts that the
// Android stand-in's device holds.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;

namespace Xamarin.Contacts
{
    public enum PhoneType
    {
        Home,
        Mobile,
        Work,
        Other
    }

    public class Phone
    {
        public PhoneType Type { get; set; }
        public string Number { get; set; }
    }

    public class Contact
    {
        public IEnumerable<Phone> Phones { get; set; }
    }

    public class AddressBook
    {
        public AddressBook(Context context)
        {
        }

        public bool PreferContactAggregation { get; set; }

        /// <summary>The contact with that id, or null.</summary>
        public Contact Load(string id)
        {
            string[] contact;
            if (!Host.Current.Contacts.TryGetValue(id, out contact))
                return null;
            return new Contact
            {
                Phones = contact.Skip(1).Select(p => p.Split(new[] { ':' }, 2)).Select(p =>
                {
                    PhoneType type;
                    return new Phone { Type = Enum.TryParse(p[0], true, out type) ? type : PhoneType.Other, Number = p.Last() };
                }).ToList()
            };
        }
    }
}
