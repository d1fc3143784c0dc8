using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using SQLite;


namespace SQLite4Unity3d
{
	/// <summary>
	/// Represents an exception thrown by the SQLite DB. 
	/// </summary>
	public class SQLiteException : System.Exception {
		protected SQLiteException (SQLite3.Result r,string message) : base(message) {
			Result = r;
		}

		public SQLite3.Result Result { get; private set; }

		/// <summary>
		/// Static factory so callers need no access to the protected constructor.
		/// </summary>
		public static SQLiteException New(SQLite3.Result r,string message)
		{
			return new SQLiteException(r,message);
		}
	}

    /// <summary>
    /// Represents a NotNullConstraintViolationException.
    /// </summary>
	public class NotNullConstraintViolationException : SQLiteException {
        /// <summary>
        /// Initializes a new instance of the <see cref="SQLite4Unity3d.NotNullConstraintViolationException"/> class.
        /// </summary>
        /// <param name='r'>
        /// The Result.
        /// </param>
        /// <param name='message'>
        /// Exception Message.
        /// </param>
		protected NotNullConstraintViolationException (SQLite3.Result r, string message) 
			: this (r, message, null, null)
		{

		}

        /// <summary>
        /// Initializes a new instance of the <see cref="SQLite4Unity3d.NotNullConstraintViolationException"/> class.
        /// </summary>
        /// <param name='r'>
        /// Result.
        /// </param>
        /// <param name='message'>
        /// Exception Message.
        /// </param>
        /// <param name='mapping'>
        /// Table Mapping.
        /// </param>
        /// <param name='obj'>
        /// Object.
        /// </param>
		protected NotNullConstraintViolationException (SQLite3.Result r, string message, TableMapping mapping, object obj)
		: base (r, message)
		{
			// Columns stays null unless both mapping and object are given, so readers must check
			// for null first.
			if (mapping != null && obj != null) {
				// Lists only non-nullable columns whose value on the object is null, the ones that
				// broke the constraint. The query is deferred and reads the object's values each
				// time it is enumerated.
				this.Columns = from c in mapping.Columns
					where !c.IsNullable && c.GetValue (obj) == null
					select c;
			}
		}

		/// <summary>
		/// Creates the exception with the specified result and message.
		/// </summary>
		/// <returns>
		/// The NotNullConstraintViolationException instance.
		/// </returns>
		/// <param name='r'>
		/// The result from sqlite3_step().
		/// </param>
		/// <param name='message'>
		/// The message.
		/// </param>
		public static new NotNullConstraintViolationException New (SQLite3.Result r, string message)
		{
			return new NotNullConstraintViolationException (r, message);
		}

        /// <summary>
        /// Creates the exception with the specified result and message.
        /// </summary>
        /// <returns>
		/// The NotNullConstraintViolationException instance.
		/// </returns>
        /// <param name='r'>
        /// The result from sqlite3_step().
        /// </param>
        /// <param name='message'>
        /// The message.
        /// </param>
        /// <param name='mapping'>
        /// Table Mapping.
        /// </param>
        /// <param name='obj'>
        /// Object.
        /// </param>
		public static NotNullConstraintViolationException New(SQLite3.Result r, string message, TableMapping mapping, object obj)
		{
			return new NotNullConstraintViolationException (r, message, mapping, obj);
		}

        /// <summary>
        /// Creates the exception with the specified <see cref="SQLiteException"/>.
        /// </summary>
        /// <returns>
		/// The NotNullConstraintViolationException instance.
		/// </returns>
        /// <param name='exception'>
        /// The SQLiteException.
        /// </param>
        /// <param name='mapping'>
        /// Table Mapping.
        /// </param>
        /// <param name='obj'>
        /// Object.
        /// </param>
		public static NotNullConstraintViolationException New (SQLiteException exception, TableMapping mapping, object obj)
		{
			// Wraps an existing SQLite error, keeping its result code and message and adding the
			// violating columns.
			return new NotNullConstraintViolationException (exception.Result, exception.Message, mapping, obj);
		}

		/// <summary>
		/// Gets the violating columns.
		/// </summary>
		/// <value>
		/// The columns.
		/// </value>
		public IEnumerable<TableMapping.Column> Columns
		{
			get;
			protected set;
		}
	}
}
