/*
 * Defines the exception types and enums used by an SQLite wrapper. SQLite3.Result mirrors SQLite
 * result codes, including extended constraint codes. SQLiteException records one of those codes,
 * and a derived exception also reports which columns broke a not-null rule. Constructors are
 * protected, so callers create exceptions through the static New factories. The flag enums
 * describe table creation options and connection open modes.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

#pragma warning disable 1591 // XML docs

namespace SQLite
{
	public class NotNullConstraintViolationException : SQLiteException
	{
		/// <summary>
		/// When an object is supplied, this holds a lazy LINQ query, so GetValue runs on the object
		/// each time the sequence is enumerated.
		/// </summary>
		public IEnumerable<TableMapping.Column> Columns { get; protected set; }

        [Obsolete("Do not use any more")]
		protected NotNullConstraintViolationException(SQLite3.Result r, string message)
			: this(r, message, (IEnumerable<TableMapping.Column>)null, null)
		{
		}

        [Obsolete("Do not use any more")]
		protected NotNullConstraintViolationException(SQLite3.Result r, string message, IEnumerable<TableMapping.Column> columns)
			: this(r, message, columns, null)
		{
		}

        /// <summary>
        /// Narrows the mapping's columns to the non-nullable ones before the chained constructor
        /// checks which of them are null on the object.
        /// </summary>
        [Obsolete("Do not use any more")]
		protected NotNullConstraintViolationException(SQLite3.Result r, string message, TableMapping mapping, object obj)
			: this(r, message, mapping.Columns.Where(x => x.IsNullable == false), obj)
		{
		}

        [Obsolete("Do not use any more")]
		protected NotNullConstraintViolationException(SQLite3.Result r, string message, IEnumerable<TableMapping.Column> columns, object obj)
			: base(r, message)
		{
			// With an object, only columns whose current value is null are kept. Without one,
			// every column passed in is reported.
			if (obj != null)
			{
				this.Columns = from c in columns
							   where c.GetValue(obj) == null
							   select c;
			}
			else
			{
				this.Columns = columns;
			}
		}

		/// <summary>
		/// The rc argument is ignored; the result is always ConstraintNotNull.
		/// </summary>
		static public new NotNullConstraintViolationException New(int rc, string message)
		{
            return new NotNullConstraintViolationException(SQLite3.Result.ConstraintNotNull, message);
		}

		static public new NotNullConstraintViolationException New(SQLite3.Result rc, string message)
		{
            return new NotNullConstraintViolationException(rc, message);
		}

		static public new NotNullConstraintViolationException New(SQLite3.Result rc, string message, TableMapping mapping, object obj)
		{
            return new NotNullConstraintViolationException(rc, message, mapping, obj);
		}

		static public new NotNullConstraintViolationException New(SQLite3.Result rc, string message, IEnumerable<TableMapping.Column> columns, object obj)
		{
            return new NotNullConstraintViolationException(rc, message, columns, obj);
		}
	}

    static partial class SQLite3
    {
        public enum Result : int
        {
            OK = 0,
            Error = 1,
            Internal = 2,
            Perm = 3,
            Abort = 4,
            Busy = 5,
            Locked = 6,
            NoMem = 7,
            ReadOnly = 8,
            Interrupt = 9,
            IOError = 10,
            Corrupt = 11,
            NotFound = 12,
            Full = 13,
            CannotOpen = 14,
            LockError = 15,
            Empty = 16,
            SchemaChanged = 17,
            TooBig = 18,
            ConstraintViolation = 19,
            Mismatch = 20,
            Misuse = 21,
            NotImplementedLFS = 22,
            AccessDenied = 23,
            Format = 24,
            Range = 25,
            NonDBFile = 26,
            Row = 100,
            Done = 101,
            /// <summary>
            /// Extended codes keep the primary code 19 in the low byte and a detail number in the
            /// next byte. For example, ConstraintNotNull is 19 | (5 &lt;&lt; 8) = 19 | 1280 = 1299.
            /// </summary>
            ConstraintUnique = ConstraintViolation | (1 << 8),
            ConstraintNotNull = ConstraintViolation | (5 << 8),
            ConstraintCheck = ConstraintViolation | (6 << 8),
            ConstraintPrimaryKey = ConstraintViolation | (6 << 8)
        }
    }

	public class SQLiteException : Exception
	{
		/// <summary>
		/// Set once by the constructor, so it cannot change after the exception is built.
		/// </summary>
		public SQLite3.Result Result { get; private set; }

		protected SQLiteException (SQLite3.Result r,string message) : base(message)
		{
			Result = r;
		}

		/// <summary>
		/// Protected constructors leave this factory as the way outside code creates an instance.
		/// </summary>
		static public SQLiteException New(SQLite3.Result r, String message)
		{
			return new SQLiteException(r, message);
		}
	}

    [Flags]
    public enum CreateFlags
    {
        None = 0,
        ImplicitPK = 1,
        ImplicitIndex = 2,
        /// <summary>
        /// Equals ImplicitPK | ImplicitIndex (1 | 2).
        /// </summary>
        AllImplicit = 3,
        AutoIncPK = 4,
        FullTextSearch3 = 0x100,
        FullTextSearch4 = 0x200
    }

    public enum CreateTableResult
    {
        Created,
        Migrated
    }

    public enum NotifyTableChangedAction
    {
        Insert,
        Update,
        Delete
    }

    [Flags]
    public enum SQLiteOpenFlags
    {
        ReadOnly = 1,
        ReadWrite = 2,
        Create = 4,
        NoMutex = 0x8000,
        FullMutex = 0x10000,
        SharedCache = 0x20000,
        PrivateCache = 0x40000,
        /// <summary>
        /// These four values are 1 to 4 shifted left by 20, so they overlap as bits. For example,
        /// 0x300000 equals ProtectionComplete | ProtectionCompleteUnlessOpen, so pick one of them
        /// rather than combining them.
        /// </summary>
        ProtectionComplete = 0x00100000,
        ProtectionCompleteUnlessOpen = 0x00200000,
        ProtectionCompleteUntilFirstUserAuthentication = 0x00300000,
        ProtectionNone = 0x00400000
    }
}

#pragma warning restore 1591
