/*
 * An exception that carries the SQLite3.Result code with its message. The constructor is
 * protected, so instances come from the static New factory.
 */
using System;

#pragma warning disable 1591

namespace SQLite
{
    public class SQLiteException : Exception
    {
        protected SQLiteException(SQLite3.Result r, string message)
            : base(message)
        {
            Result = r;
        }

        public SQLite3.Result Result { get; private set; }

        public static SQLiteException New(SQLite3.Result r, string message)
        {
            return new SQLiteException(r, message);
        }
    }
}
