/*
 * Close closes con. ShouldCancel is a static flag that starts false and is shared by every
 * instance.
 */
using Npgsql;
using System.Windows.Forms;

internal partial class PostgresConnection
{

    public static bool ShouldCancel = false;

    public void Close()
    {
        this.con.Close();
    }
}
