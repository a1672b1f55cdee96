// Plays the COM client program: uses ComAppServerClient through its COM interfaces, makes each call once
// and prints what came back. Arguments: the client endpoint configuration name and the server's address.
namespace Example
{
    using System;
    using KNmGcreaBD;

    public static class Program
    {
        public static void Main(string[] args)
        {
            // The same object is used through both interfaces, as a COM client would use it, so
            // every call below goes through this one client object.
            ComAppServerClient server = new ComAppServerClient();
            IComAppServerClient client = server;
            Midas.IAppServer appServer = server;
            object dataOut, ownerData = "example", recordParams = DBNull.Value, executeParams = "", pathsOut;
            string error;
            int errorCount, recsOut;

            client.Set_Appserver(args[0], args[1]);
            Console.WriteLine("ProgramLogin: " + client.ProgramLogin(new object[] { "ana" }, out dataOut, out error) + " " + Show(dataOut) + " " + Show(error));
            client.AsignaEmpresa(new object[] { "EMP01" });
            Console.WriteLine("AsignaEmpresa: EMP01");
            Console.WriteLine("AS_ApplyUpdates: " + Show(appServer.AS_ApplyUpdates("clientes", new object[] { new object[] { 1, "Ana" }, new object[] { 2, "Luis" } }, 0, out errorCount, ref ownerData)) + " errors " + errorCount);
            Console.WriteLine("AS_GetProviderNames: " + Show(appServer.AS_GetProviderNames()));
            Console.WriteLine("AS_GetParams: " + Show(appServer.AS_GetParams("clientes", ref ownerData)));
            Console.WriteLine("AS_GetRecords: " + Show(appServer.AS_GetRecords("clientes", 1, out recsOut, 0, null, ref recordParams, ref ownerData)) + " recsOut " + recsOut + " Params " + Show(recordParams));
            Console.WriteLine("AS_RowRequest: " + Show(appServer.AS_RowRequest("clientes", 1, 0, ref ownerData)));
            Console.WriteLine("AS_DataRequest: " + Show(appServer.AS_DataRequest("clientes", DBNull.Value)));
            appServer.AS_Execute("clientes", "CONTAR", ref executeParams, ref ownerData);
            Console.WriteLine("AS_Execute: Params " + Show(executeParams) + " OwnerData " + Show(ownerData));
            Console.WriteLine("Generic: " + client.Generic(new object[] { "saldo", 7 }, out dataOut) + " " + Show(dataOut));
            Console.WriteLine("BuscarFechaServidor: " + client.BuscarFechaServidor());
            client.ActualizarSalidas("NMPROG01");
            Console.WriteLine("ActualizarSalidas: NMPROG01");
            client.BuscarPathProgramaArreglo(new object[] { "NMPROG01", "NMPROG02" }, "/p", "ADM", "ana", out pathsOut);
            Console.WriteLine("BuscarPathProgramaArreglo: " + Show(pathsOut));
            Console.WriteLine("GenerarRMT: " + client.GenerarRMT(new object[] { "2026", "12" }));
            Console.WriteLine("EjecutarSQL: " + client.EjecutarSQL(new object[] { "SELECT * FROM clientes" }, out dataOut, out error) + " " + Show(dataOut) + " " + Show(error));
            server.Dispose();
            Console.WriteLine("Dispose: closed");
        }

        /// <summary>
        /// Prints nested object arrays recursively in braces and tells null, DBNull and strings
        /// apart, so the delta above shows as {{1, "Ana"}, {2, "Luis"}}.
        /// </summary>
        private static string Show(object value)
        {
            object[] values = value as object[];
            if (values != null) return "{" + string.Join(", ", Array.ConvertAll(values, Show)) + "}";
            return value == null ? "null" : value is DBNull ? "DBNull" : value is string ? "\"" + value + "\"" : value.ToString();
        }
    }
}
