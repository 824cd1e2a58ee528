// Stand-in for the Act! SDK (Act.Framework.Users): the database users from the database file.
namespace Act.Framework.Users
{
    using System;
    using System.Linq;
    using Act.Framework.Roles;

    public partial class User
    {
        internal readonly ActFramework Framework;
        internal readonly UserRecord Record;

        internal User(ActFramework framework, UserRecord record)
        {
            Framework = framework;
            Record = record;
        }

        public Guid ID { get { return Record.ID; } }

        public string Name { get { return Record.Name; } }

        public Role Role { get { return Framework.Roles.GetRole(Record.Role); } }

        public override string ToString()
        {
            return Name;
        }
    }

    public partial class UserManager
    {
        internal readonly ActFramework Framework;

        internal UserManager(ActFramework framework)
        {
            Framework = framework;
        }

        /// <summary>Every user of the database.</summary>
        public User[] GetUsers()
        {
            return Framework.RequireStore().Users.Select(u => new User(Framework, u)).ToArray();
        }
    }
}
