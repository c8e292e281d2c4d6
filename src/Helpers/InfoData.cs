using ObleRix.Models;

namespace ObleRix.Helpers
{
    public static class InfoData
    {
        /// <summary>
        /// The signed-in user; null until a sign-in succeeds.
        /// </summary>
        public static UserModel userData { get; set; }
    }
}
