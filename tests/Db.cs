using System.Collections.Generic;
using MySqlConnector;

namespace Tests
{
    // Sets and reads rows in MariaDB with the programs' own logins (the store's is the one its Web.config names).
    static class Db
    {
        static MySqlConnection Open(string database)
        {
            // Only the database named store uses the store login. Every other name uses sa.
            MySqlConnection connection = new MySqlConnection("Server=localhost;Database=" + database + (database == "store" ? ";User ID=store;Password=store" : ";User ID=sa;Password=<password>"));
            connection.Open();
            return connection;
        }

        public static void Exec(string database, params string[] statements)
        {
            // The statements run in order on one connection. If one throws, the ones after it do
            // not run.
            using (MySqlConnection connection = Open(database))
                foreach (string statement in statements)
                    new MySqlCommand(statement, connection).ExecuteNonQuery();
        }

        // The first column of each row, in order.
        public static List<string> Column(string database, string query)
        {
            List<string> values = new List<string>();
            using (MySqlConnection connection = Open(database))
            using (MySqlDataReader reader = new MySqlCommand(query, connection).ExecuteReader())
                while (reader.Read())
                    values.Add(reader.IsDBNull(0) ? null : reader.GetValue(0).ToString());
            return values;
        }
    }
}
