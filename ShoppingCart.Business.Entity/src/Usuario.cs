/*
 * User summary with Username, Email, and creation and last-login DateTimes.
 */
using System;

namespace ShoppingCart.Business.Entity
{
    public class Usuario
    {
        public string Username { get; set; }
        public string Email { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime LastLoginDate { get; set; }
    }
}
