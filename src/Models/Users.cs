/*
 * Plain data holders for users with no logic of their own: the sign-up form (Subscriber), the
 * signed-in account (UserModel), picker entries for gender and religion, and a result flag with a
 * message (ResevedData).
 */
using System;

namespace ObleRix.Models
{
    public class GenderData
    {
        public string Name { get; set; }
        public string Gender { get; set; }
    }

    public class ReligionData
    {
        public string Name { get; set; }
        public bool Religion { get; set; }
    }

    public class Subscriber
    {
        public string Username { get; set; }
        public string Email { get; set; }
        public string FullName { get; set; }
        public string MobileNo { get; set; }
        public string Password { get; set; }
        public string Gender { get; set; }
        public bool Religion { get; set; }
        public int CountryId { get; set; }
        public int CityId { get; set; }
        public bool AcceptTerms { get; set; }
        public DateTime CreationDate { get; set; }
    }

    public class UserModel
    {
        /// <summary>
        /// ObituaryPage stamps this as CreatedBy and EditedBy on every form entry it builds.
        /// </summary>
        public int Id { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
    }

    public class ResevedData
    {
        public bool Result { get; set; }
        public string Message { get; set; }
    }
}
