/*
 * Adds connection shortcuts that build a command from SQL text and bound arguments, then hand it
 * to the command's deferred query execution. The new() constraint matches what that execution
 * requires of T.
 */
#pragma warning disable 1591 // XML docs

using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace SQLite
{
	public static class SQLiteConnectionExtensions
	{
		public static IEnumerable<T> DeferredQuery<T>(this SQLiteConnection conn, string query, params object[] args) where T : new()
		{
			var cmd = conn.CreateCommand (query, args);
			return cmd.ExecuteDeferredQuery<T> ();
		}

		/// <summary>
		/// Passes the caller's table mapping to the command for mapping rows to T.
		/// </summary>
		public static IEnumerable<T> DeferredQuery<T>(this SQLiteConnection conn, TableMapping map, string query, params object[] args) where T : new()
		{
			var cmd = conn.CreateCommand (query, args);
			return cmd.ExecuteDeferredQuery<T> (map);
		}
	}

}
