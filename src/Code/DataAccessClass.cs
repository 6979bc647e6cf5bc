using System.Data;
using MySqlConnector;

/// <summary>
/// Runs one query at a time for the pages' FillItems helpers: the rows of the last query stay
/// readable in DReader until the next query closes it.
/// </summary>
public class DataAccessClass
{
    private string connectionString;
    public IDataReader DReader;

    public DataAccessClass(string connectionString)
    {
        this.connectionString = connectionString;
    }

    public void ReturnDataReader(string sql)
    {
        if (DReader != null)
            DReader.Close();
        DataTable dt = new DataTable();
        using (MySqlDataAdapter da = new MySqlDataAdapter(sql, connectionString))
        {
            da.Fill(dt);
        }
        DReader = dt.CreateDataReader();
    }
}
