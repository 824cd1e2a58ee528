// Stand-in for the Act! SDK (Act.Framework.Roles): user roles, named as in the database file.
namespace Act.Framework.Roles
{
    using System;

    public partial class Role : IEquatable<Role>
    {
        internal Role(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public bool Equals(Role other)
        {
            return !ReferenceEquals(other, null) && string.Equals(Name, other.Name, StringComparison.OrdinalIgnoreCase);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Role);
        }

        public override int GetHashCode()
        {
            return (Name ?? "").ToUpperInvariant().GetHashCode();
        }

        public static bool operator ==(Role a, Role b)
        {
            return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
        }

        public static bool operator !=(Role a, Role b)
        {
            return !(a == b);
        }

        public override string ToString()
        {
            return Name;
        }
    }

    public partial class RoleManager
    {
        internal readonly ActFramework Framework;

        internal RoleManager(ActFramework framework)
        {
            Framework = framework;
        }

        public Role Role_Administrator { get { return new Role("Administrator"); } }

        public Role Role_Manager { get { return new Role("Manager"); } }

        public Role Role_Standard { get { return new Role("Standard"); } }

        internal Role GetRole(string name)
        {
            return new Role(name);
        }
    }
}
