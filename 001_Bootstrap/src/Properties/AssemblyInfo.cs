using System.Runtime.CompilerServices;

// The tests reach PasswordCipher, which is internal to this assembly.
[assembly: InternalsVisibleTo("Enterprise.Tests")]
