// Stand-in for SQL Server: a TDS 7.4 server on 127.0.0.1 that hands each SQL batch to SQLite, one
// database file per Initial Catalog. It speaks what the CyvoFen Database Updater and its scripts send:
// PRELOGIN (no encryption), a SQL login, SQL batches with PRINT lines, the transaction-manager
// requests, and serverproperty('productversion').
// Usage: SqlServer [port (1433) [data folder (data) [product version (15.0.2000.5)]]]
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

// Accepts loopback connections, serves each one with its own Session on a thread-pool task, and
// runs the SQL it receives against a SQLite file.
string data = Path.GetFullPath(args.Length > 1 ? args[1] : "data");
string version = args.Length > 2 ? args[2] : "15.0.2000.5";
Directory.CreateDirectory(data);
var listener = new TcpListener(IPAddress.Loopback, args.Length > 0 ? int.Parse(args[0]) : 1433);
listener.Start();
Console.WriteLine("Listening on " + listener.LocalEndpoint + ", data in " + data + ", version " + version);
while (true)
{
    var client = listener.AcceptTcpClient();
    Task.Run(() => new Session(client.GetStream(), data, version).Run());
}

class Session(Stream stream, string data, string version)
{
    static readonly byte[] Collation = [9, 4, 208, 0, 52];
    MemoryStream reply = new();
    SqliteConnection db;
    int status;

    public void Run()
    {
        using (stream)
        {
            try
            {
                for (byte[] message; (message = Read(out byte type)) != null; Send())
                {
                    if (type == 0x12)
                    {
                        // VERSION, ENCRYPTION (2: not supported) and MARS (off) options
                        reply.Write([0, 0, 16, 0, 6, 1, 0, 22, 0, 1, 4, 0, 23, 0, 1, 0xFF, 15, 0, 0, 0, 0, 0, 2, 0]);
                    }
                    else if (type == 0x10)
                    {
                        Login(message);
                    }
                    else
                    {
                        // SQL batch (1) or transaction-manager request (14), after their ALL_HEADERS
                        int at = BitConverter.ToInt32(message, 0);
                        status = 0;
                        if (type == 1)
                        {
                            Batch(Encoding.Unicode.GetString(message, at, message.Length - at));
                        }
                        else
                        {
                            Transaction(BitConverter.ToUInt16(message, at));
                        }
                        Done(status, 0);
                    }
                }
            }
            catch (IOException)
            {
            }
            finally
            {
                db?.Dispose();
            }
        }
    }

    byte[] Read(out byte type)
    {
        var message = new MemoryStream();
        var header = new byte[8];
        type = 0;
        do
        {
            if (stream.ReadAtLeast(header, 8, false) < 8)
            {
                return null;
            }
            type = header[0];
            var body = new byte[(header[2] << 8 | header[3]) - 8];
            stream.ReadExactly(body);
            message.Write(body);
        }
        while ((header[1] & 1) == 0);
        return message.ToArray();
    }

    void Send()
    {
        var body = reply.ToArray();
        reply.SetLength(0);
        for (int at = 0; at < body.Length; at += 4088)
        {
            int length = Math.Min(4088, body.Length - at) + 8;
            stream.Write([4, (byte)(at + length - 8 == body.Length ? 1 : 0), (byte)(length >> 8), (byte)length, 0, 0, 1, 0]);
            stream.Write(body, at, length - 8);
        }
    }

    void Login(byte[] message)
    {
        // LOGIN7 holds the database name's offset and length in characters at byte 68; any SQL login is taken.
        string catalog = Encoding.Unicode.GetString(message, BitConverter.ToUInt16(message, 68), BitConverter.ToUInt16(message, 70) * 2);
        // An empty catalog opens master.db here, whereas SQL Server uses the login's default
        // database.
        if (catalog == "")
        {
            catalog = "master";
        }
        // SQLite creates a missing file, so any catalog name logs in here; SQL Server refuses a
        // login to a database that does not exist.
        db = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = Path.Combine(data, catalog + ".db"), Pooling = false }.ToString());
        db.Open();
        db.CreateFunction("serverproperty", (string name) => name.Equals("productversion", StringComparison.OrdinalIgnoreCase) ? version : null);
        Token(0xE3, () => { U8(1); BVarChar(catalog); BVarChar(""); });
        Token(0xE3, () => { U8(7); U8(5); reply.Write(Collation); U8(0); });
        Token(0xAD, () => { U8(1); reply.Write([0x74, 0, 0, 4]); BVarChar("SQL Server stand-in"); U32(15); });
        Done(0, 0);
    }

    void Batch(string sql)
    {
        // PRINT lines become INFO messages; the SQL between them goes to SQLite in order.
        var parts = Regex.Split(sql, @"^[ \t]*PRINT\b(.*)$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
        for (int i = 0; i < parts.Length; i++)
        {
            if (i % 2 == 1)
            {
                // The argument is printed as written, less its quotes, whereas SQL Server
                // evaluates PRINT's argument as an expression, so a variable or a concatenation
                // prints differently here.
                Message(0xAB, 0, 0, Regex.Replace(parts[i].Trim(), "^N?'|'$", "").Replace("''", "'"));
            }
            else if (parts[i].Trim() != "")
            {
                Execute(parts[i]);
            }
        }
    }

    void Transaction(int request)
    {
        // 5 begins, 7 commits, 8 rolls back; the ENVCHANGE tells the client its transaction's id.
        Execute(request == 5 ? "BEGIN" : request == 7 ? "COMMIT" : "ROLLBACK");
        Token(0xE3, () =>
        {
            U8(request == 5 ? 8 : request == 7 ? 9 : 10);
            if (request != 5)
            {
                U8(0);
            }
            U8(8);
            // The transaction descriptor is always 1, whereas SQL Server gives each transaction
            // its own.
            U32(1);
            U32(0);
            if (request == 5)
            {
                U8(0);
            }
        });
    }

    void Execute(string sql)
    {
        try
        {
            using var command = new SqliteCommand(sql, db);
            using var reader = command.ExecuteReader();
            do
            {
                if (reader.FieldCount > 0)
                {
                    Rows(reader);
                }
            }
            while (reader.NextResult());
        }
        catch (SqliteException e)
        {
            // Every SQLite error goes out as number 50000 with severity 16, instead of SQL
            // Server's own error number and severity.
            Message(0xAA, 50000, 16, e.Message);
            status = 2;
        }
    }

    void Rows(SqliteDataReader reader)
    {
        // Every column goes out as nullable nvarchar(4000).
        U8(0x81);
        U16(reader.FieldCount);
        for (int i = 0; i < reader.FieldCount; i++)
        {
            U32(0);
            U16(1);
            U8(0xE7);
            U16(8000);
            reply.Write(Collation);
            BVarChar(reader.GetName(i));
        }
        int rows = 0;
        for (; reader.Read(); rows++)
        {
            U8(0xD1);
            for (int i = 0; i < reader.FieldCount; i++)
            {
                var value = reader.IsDBNull(i) ? null : Encoding.Unicode.GetBytes(reader.GetValue(i).ToString());
                U16(value?.Length ?? 0xFFFF);
                reply.Write(value ?? []);
            }
        }
        Done(0x11, rows);
    }

    void Message(int token, int number, int severity, string text) => Token(token, () =>
    {
        U32(number);
        U8(1);
        U8(severity);
        U16(text.Length);
        reply.Write(Encoding.Unicode.GetBytes(text));
        BVarChar("");
        BVarChar("");
        U32(1);
    });

    void Done(int status, long rows)
    {
        U8(0xFD);
        U16(status);
        U16(0);
        U32(rows);
        U32(rows >> 32);
    }

    void Token(int token, Action body)
    {
        var outer = reply;
        reply = new MemoryStream();
        body();
        var bytes = reply.ToArray();
        reply = outer;
        U8(token);
        U16(bytes.Length);
        reply.Write(bytes);
    }

    void BVarChar(string text)
    {
        U8(text.Length);
        reply.Write(Encoding.Unicode.GetBytes(text));
    }

    void U8(int value) => reply.WriteByte((byte)value);

    void U16(int value)
    {
        U8(value);
        U8(value >> 8);
    }

    void U32(long value)
    {
        U16((int)value);
        U16((int)(value >> 16));
    }
}
