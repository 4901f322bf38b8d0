/*
 * Serializable holder for MySQL connection settings: server, port, database, user and password,
 * defaulting to localhost and port 3306. Values come in through the setters, the five-argument
 * constructor or SetInfo. The ISerializable pair writes and reads each field under its field name,
 * so the key strings in GetObjectData and in the deserialization constructor must stay identical.
 */
using System;

using System.Runtime.Serialization;

namespace App.Data.Database
{
    [Serializable]
    public class DBInfo : ISerializable
    {
        protected string m_server = "localhost";
        public string Server
        {
            get { return m_server; }
            set { m_server = value; }
        }
        /// <summary>
        /// 3306 is the standard MySQL port.
        /// </summary>
        protected int m_portno = 3306;
        public int PortNo
        {
            get { return m_portno; }
            set { m_portno = value; }
        }

        protected string m_database = "PasswordManagerDB";
        public string Database
        {
            get { return m_database; }
            set { m_database = value; }
        }

        /// <summary>
        /// User and password start empty, so a fresh instance carries no credentials until they are
        /// set.
        /// </summary>
        protected string m_user = string.Empty;
        public string User
        {
            get { return m_user; }
            set { m_user = value; }
        }

        protected string m_password = string.Empty;
        public string Password
        {
            get { return m_password; }
            set { m_password = value; }
        }

        public DBInfo()
        { }
        public DBInfo(string server, int port, string database, string user, string password)
        {
            m_server = server;
            m_portno = port;
            m_database = database;
            m_user = user;
            m_password = password;
        }

        /// <summary>
        /// Performs the same assignments as the five-argument constructor, but updates an existing
        /// instance in place.
        /// </summary>
        public void SetInfo(string server, int port, string database, string user, string password)
        {
            m_server = server;
            m_portno = port;
            m_database = database;
            m_user = user;
            m_password = password;
        }


        // デシリアライズ処理の実装
        public DBInfo(SerializationInfo info, StreamingContext context)
        {
            // SerializationInfo.GetValue throws when a key is missing, so data written without any
            // one of these five names cannot be loaded.
            m_server = (string)info.GetValue("m_server", typeof(string));
            m_portno = (int)info.GetValue("m_portno", typeof(int));
            m_database = (string)info.GetValue("m_database", typeof(string));
            m_user = (string)info.GetValue("m_user", typeof(string));
            m_password = (string)info.GetValue("m_password", typeof(string));
        }

        // シリアライズ処理の実装
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_server", m_server);
            info.AddValue("m_portno", m_portno);
            info.AddValue("m_database", m_database);
            info.AddValue("m_user", m_user);
            info.AddValue("m_password", m_password);
        }


    }
}
