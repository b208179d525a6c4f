// Stand-in for ASP.NET's SqlMembershipProvider and SqlRoleProvider, which need SQL Server: a
// plain membership and role provider that keeps users (password in clear, so GetPassword can
// give it back) and their roles in the tables Usuarios and UsuariosRoles of the site's MariaDB
// database. It implements what the site reaches through Membership, Roles and the Login,
// LoginStatus, LoginName, LoginView and ChangePassword controls; the rest is not supported.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Configuration.Provider;
using System.Data.Common;
using System.Web.Security;

namespace MariaDbProviders
{
    internal static class Conexion
    {
        /// <summary>
        /// Runs a command with its values as parameters (@p0, @p1, ...) on a new connection of the
        /// connection string named by the provider's connectionStringName.
        /// </summary>
        internal static T Ejecutar<T>(string connectionStringName, string sql, Func<DbCommand, T> accion, params object[] valores)
        {
            var settings = ConfigurationManager.ConnectionStrings[connectionStringName];
            var factory = DbProviderFactories.GetFactory(settings.ProviderName);
            using (var connection = factory.CreateConnection())
            {
                connection.ConnectionString = settings.ConnectionString;
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    for (int i = 0; i < valores.Length; i++)
                    {
                        var parameter = command.CreateParameter();
                        parameter.ParameterName = "@p" + i;
                        parameter.Value = valores[i] ?? DBNull.Value;
                        command.Parameters.Add(parameter);
                    }
                    return accion(command);
                }
            }
        }

        internal static string Leer(NameValueCollection config, string nombre, string porDefecto)
        {
            return string.IsNullOrEmpty(config[nombre]) ? porDefecto : config[nombre];
        }
    }

    public class MariaDbMembershipProvider : MembershipProvider
    {
        private const string Columnas = "SELECT UserId, UserName, Email, CreationDate, LastLoginDate FROM Usuarios ";
        private string connectionStringName;
        private int minRequiredPasswordLength;

        public override string ApplicationName { get; set; }

        public override void Initialize(string name, NameValueCollection config)
        {
            base.Initialize(name, config);
            connectionStringName = config["connectionStringName"];
            minRequiredPasswordLength = int.Parse(Conexion.Leer(config, "minRequiredPasswordLength", "6"));
            ApplicationName = Conexion.Leer(config, "applicationName", "/");
        }

        public override MembershipUser CreateUser(string username, string password, string email, string passwordQuestion, string passwordAnswer, bool isApproved, object providerUserKey, out MembershipCreateStatus status)
        {
            if (string.IsNullOrEmpty(password) || password.Length < minRequiredPasswordLength)
            {
                status = MembershipCreateStatus.InvalidPassword;
                return null;
            }
            if (string.IsNullOrEmpty(username))
            {
                status = MembershipCreateStatus.InvalidUserName;
                return null;
            }
            if (GetUser(username, false) != null)
            {
                status = MembershipCreateStatus.DuplicateUserName;
                return null;
            }
            var fecha = DateTime.Now;
            // isApproved, the question and the answer are dropped, and Buscar always builds an
            // approved, unlocked user. ASP.NET's SqlMembershipProvider stores all of these.
            Conexion.Ejecutar(connectionStringName, "INSERT INTO Usuarios (UserId, UserName, Password, Email, CreationDate, LastLoginDate) VALUES (@p0, @p1, @p2, @p3, @p4, @p4)",
                c => c.ExecuteNonQuery(), (providerUserKey as Guid?) ?? Guid.NewGuid(), username, password, email, fecha);
            status = MembershipCreateStatus.Success;
            return GetUser(username, false);
        }

        /// <summary>
        /// userIsOnline is ignored, and LastActivityDate is the current time on every read.
        /// SqlMembershipProvider instead updates the stored activity date only when userIsOnline is
        /// true.
        /// </summary>
        public override MembershipUser GetUser(string username, bool userIsOnline)
        {
            return Buscar(Columnas + "WHERE UserName = @p0", username);
        }

        public override MembershipUser GetUser(object providerUserKey, bool userIsOnline)
        {
            return Buscar(Columnas + "WHERE UserId = @p0", providerUserKey);
        }

        /// <summary>
        /// Wrong passwords are never counted or locked out here, unlike SqlMembershipProvider.
        /// </summary>
        public override bool ValidateUser(string username, string password)
        {
            return Conexion.Ejecutar(connectionStringName, "UPDATE Usuarios SET LastLoginDate = @p2 WHERE UserName = @p0 AND Password = @p1",
                c => c.ExecuteNonQuery(), username, password, DateTime.Now) > 0;
        }

        public override string GetPassword(string username, string answer)
        {
            var password = Conexion.Ejecutar(connectionStringName, "SELECT Password FROM Usuarios WHERE UserName = @p0", c => c.ExecuteScalar(), username);
            if (password == null)
                throw new ProviderException("El usuario no existe.");
            return (string)password;
        }

        public override bool ChangePassword(string username, string oldPassword, string newPassword)
        {
            if (newPassword == null || newPassword.Length < minRequiredPasswordLength)
                throw new ArgumentException("La nueva contraseña debe tener al menos " + minRequiredPasswordLength + " caracteres.");
            return Conexion.Ejecutar(connectionStringName, "UPDATE Usuarios SET Password = @p2 WHERE UserName = @p0 AND Password = @p1",
                c => c.ExecuteNonQuery(), username, oldPassword, newPassword) > 0;
        }

        public override void UpdateUser(MembershipUser user)
        {
            // Only Email is written. SqlMembershipProvider also saves Comment, IsApproved and the
            // login and activity dates.
            Conexion.Ejecutar(connectionStringName, "UPDATE Usuarios SET Email = @p1 WHERE UserName = @p0", c => c.ExecuteNonQuery(), user.UserName, user.Email);
        }

        public override bool DeleteUser(string username, bool deleteAllRelatedData)
        {
            // Role rows are deleted whatever deleteAllRelatedData says. SqlMembershipProvider
            // keeps related data when it is false.
            Conexion.Ejecutar(connectionStringName, "DELETE FROM UsuariosRoles WHERE UserName = @p0", c => c.ExecuteNonQuery(), username);
            return Conexion.Ejecutar(connectionStringName, "DELETE FROM Usuarios WHERE UserName = @p0", c => c.ExecuteNonQuery(), username) > 0;
        }

        public override bool EnablePasswordRetrieval { get { return true; } }
        public override bool EnablePasswordReset { get { return false; } }
        public override bool RequiresQuestionAndAnswer { get { return false; } }
        public override bool RequiresUniqueEmail { get { return false; } }
        public override int MaxInvalidPasswordAttempts { get { return int.MaxValue; } }
        public override int PasswordAttemptWindow { get { return 0; } }
        public override MembershipPasswordFormat PasswordFormat { get { return MembershipPasswordFormat.Clear; } }
        public override int MinRequiredPasswordLength { get { return minRequiredPasswordLength; } }
        public override int MinRequiredNonAlphanumericCharacters { get { return 0; } }
        public override string PasswordStrengthRegularExpression { get { return string.Empty; } }

        public override bool ChangePasswordQuestionAndAnswer(string username, string password, string newPasswordQuestion, string newPasswordAnswer) { throw new NotSupportedException(); }
        public override string ResetPassword(string username, string answer) { throw new NotSupportedException(); }
        public override string GetUserNameByEmail(string email) { throw new NotSupportedException(); }
        public override bool UnlockUser(string userName) { throw new NotSupportedException(); }
        public override MembershipUserCollection FindUsersByName(string usernameToMatch, int pageIndex, int pageSize, out int totalRecords) { throw new NotSupportedException(); }
        public override MembershipUserCollection FindUsersByEmail(string emailToMatch, int pageIndex, int pageSize, out int totalRecords) { throw new NotSupportedException(); }
        public override MembershipUserCollection GetAllUsers(int pageIndex, int pageSize, out int totalRecords) { throw new NotSupportedException(); }
        public override int GetNumberOfUsersOnline() { throw new NotSupportedException(); }

        private MembershipUser Buscar(string sql, object valor)
        {
            return Conexion.Ejecutar(connectionStringName, sql, c =>
            {
                using (var reader = c.ExecuteReader())
                {
                    if (!reader.Read()) return null;
                    var fechaAlta = reader.GetDateTime(3);
                    return new MembershipUser(Name, reader.GetString(1), reader.GetGuid(0), reader.IsDBNull(2) ? null : reader.GetString(2),
                        null, null, true, false, fechaAlta, reader.GetDateTime(4), DateTime.Now, fechaAlta, DateTime.MinValue);
                }
            }, valor);
        }
    }

    public class MariaDbRoleProvider : RoleProvider
    {
        private string connectionStringName;

        public override string ApplicationName { get; set; }

        public override void Initialize(string name, NameValueCollection config)
        {
            base.Initialize(name, config);
            connectionStringName = config["connectionStringName"];
            ApplicationName = Conexion.Leer(config, "applicationName", "/");
        }

        public override void AddUsersToRoles(string[] usernames, string[] roleNames)
        {
            foreach (var username in usernames)
                foreach (var roleName in roleNames)
                    Conexion.Ejecutar(connectionStringName, "INSERT INTO UsuariosRoles (UserName, RoleName) VALUES (@p0, @p1)", c => c.ExecuteNonQuery(), username, roleName);
        }

        public override string[] GetRolesForUser(string username)
        {
            return Lista("SELECT RoleName FROM UsuariosRoles WHERE UserName = @p0", username);
        }

        public override string[] GetUsersInRole(string roleName)
        {
            return Lista("SELECT UserName FROM UsuariosRoles WHERE RoleName = @p0 ORDER BY UserName", roleName);
        }

        public override bool IsUserInRole(string username, string roleName)
        {
            return Array.IndexOf(GetRolesForUser(username), roleName) >= 0;
        }

        public override bool RoleExists(string roleName) { throw new NotSupportedException(); }
        public override string[] GetAllRoles() { throw new NotSupportedException(); }
        public override void CreateRole(string roleName) { throw new NotSupportedException(); }
        public override bool DeleteRole(string roleName, bool throwOnPopulatedRole) { throw new NotSupportedException(); }
        public override void RemoveUsersFromRoles(string[] usernames, string[] roleNames) { throw new NotSupportedException(); }
        public override string[] FindUsersInRole(string roleName, string usernameToMatch) { throw new NotSupportedException(); }

        private string[] Lista(string sql, string valor)
        {
            return Conexion.Ejecutar(connectionStringName, sql, c =>
            {
                var lista = new List<string>();
                using (var reader = c.ExecuteReader())
                    while (reader.Read()) lista.Add(reader.GetString(0));
                return lista.ToArray();
            }, valor);
        }
    }
}
