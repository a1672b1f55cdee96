namespace KNmGcreaBD.Tests
{
    using System;
    using System.Runtime.InteropServices;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Description;
    using System.ServiceModel.Dispatcher;
    using System.Threading;
    using KNmGcreaBD.ServiceReference;
    using KNmGcreaWCF;
    using Xunit;

    // Drives ComAppServerClient as the COM client does, against the stand-in's service hosted here.
    public class ComAppServerClientTests : IDisposable
    {
        private const string Config = "NetTcpBinding_IKNmGcreaWCF";
        private const string Address = "net.tcp://127.0.0.1:8524/KNmGcrea";

        private ServiceHost host;
        private readonly ComAppServerClient client = new ComAppServerClient();
        /// <summary>
        /// This instance is kept across StartServer calls, so Received keeps counting over a
        /// restart within one test.
        /// </summary>
        private readonly LateReply lateReply = new LateReply();

        public ComAppServerClientTests()
        {
            StartServer();
        }

        public void Dispose()
        {
            client.Dispose();
            host.Close();
        }

        private void StartServer()
        {
            host = new ServiceHost(typeof(AppServerService));
            ServiceEndpoint endpoint = host.AddServiceEndpoint(typeof(IAppServerService), new NetTcpBinding(SecurityMode.None), Address);
            KactusDiscovery.KnownTypesBehavior.Apply(endpoint);
            endpoint.Behaviors.Add(lateReply);
            host.Open();
        }

        // Counts the requests of one operation, and holds the first one's reply past the client's sendTimeout (App.config).
        private class LateReply : IEndpointBehavior, IDispatchMessageInspector
        {
            /// <summary>
            /// Operation is null until a test sets it, and while it is null the compared action
            /// matches no operation, so no reply is held.
            /// </summary>
            public string Operation;
            public int Received;

            public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
            {
                // The && stops before Received++ for other actions, so only requests for Operation
                // are counted. The first of them (Received 0) returns this as correlation state
                // and is held; later ones return null and are not held.
                return request.Headers.Action == "http://kactus/IKNmGcreaWCF/" + Operation && Received++ == 0 ? this : null;
            }

            public void BeforeSendReply(ref Message reply, object correlationState)
            {
                // The sleep comes after the operation has run, so its effect on the server, such
                // as a stored row, remains even though the client gives up.
                if (correlationState != null) Thread.Sleep(TimeSpan.FromSeconds(3));
            }

            public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
            {
                endpointDispatcher.DispatchRuntime.MessageInspectors.Add(this);
            }

            public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }
            public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime) { }
            public void Validate(ServiceEndpoint endpoint) { }
        }

        private int Login(string user)
        {
            object dataOut;
            string error;
            client.Set_Appserver(Config, Address);
            return client.ProgramLogin(new object[] { user }, out dataOut, out error);
        }

        [Fact]
        public void Set_Appserver_opens_the_named_endpoint_at_the_address()
        {
            // An endpoint name missing from the configuration surfaces as
            // InvalidOperationException, not COMException.
            Assert.Throws<InvalidOperationException>(() => client.Set_Appserver("Missing", Address));
            client.Set_Appserver(Config, Address);
            Assert.Equal(0, client.GenerarRMT(new object[0]));
        }

        [Fact]
        public void ProgramLogin_returns_the_servers_result_data_and_error()
        {
            object dataOut;
            string error;
            client.Set_Appserver(Config, Address);
            Assert.Equal(0, client.ProgramLogin(new object[] { "ana" }, out dataOut, out error));
            Assert.Equal("ana", ((object[])dataOut)[0]);
            Assert.Equal("", error);
            Assert.Equal(1, client.ProgramLogin(new object[] { "" }, out dataOut, out error));
            Assert.Equal("Usuario no informado", error);
        }

        [Fact]
        public void Provider_reads_convert_their_input_and_return_the_rows()
        {
            Midas.IAppServer appServer = client;
            object ownerData = null, recordParams = DBNull.Value;
            int errorCount, recsOut;
            Login("ana");
            appServer.AS_ApplyUpdates("lectura", new object[] { new object[] { 1, "Ana" }, new object[] { 2, "Luis" } }, 0, out errorCount, ref ownerData);

            Assert.Contains("lectura", ((string)appServer.AS_GetProviderNames()).Split(','));
            Assert.Equal(2, appServer.AS_GetParams("lectura", ref ownerData));
            object rows = appServer.AS_GetRecords("lectura", 1, out recsOut, 0, null, ref recordParams, ref ownerData);
            Assert.Equal(new object[] { new object[] { 1, "Ana" } }, rows);
            Assert.Equal(1, recsOut);
            Assert.Equal("", ownerData);
            Assert.Equal("", recordParams);
            Assert.Equal(new object[] { 2, "Luis" }, appServer.AS_RowRequest("lectura", 1, 0, ref ownerData));
            Assert.Equal(new object[] { "lectura", 1, "" }, appServer.AS_DataRequest("lectura", DBNull.Value));
        }

        [Fact]
        public void Provider_writes_store_rows_and_execute_commands()
        {
            Midas.IAppServer appServer = client;
            object ownerData = null, executeParams = "";
            int errorCount;
            Login("ana");
            Assert.Equal(DBNull.Value, appServer.AS_ApplyUpdates("escritura", new object[] { new object[] { 1 } }, 0, out errorCount, ref ownerData));
            Assert.Equal(0, errorCount);
            appServer.AS_Execute("escritura", "CONTAR", ref executeParams, ref ownerData);
            Assert.Equal(1, executeParams);
            Assert.Equal("CONTAR", ownerData);

            lateReply.Operation = "AS_ApplyUpdates";
            Assert.Throws<COMException>(() => appServer.AS_ApplyUpdates("escritura", new object[] { new object[] { 2 } }, 0, out errorCount, ref ownerData));
            Assert.Equal(1, lateReply.Received);
        }

        [Fact]
        public void Generic_sends_DBNull_as_an_empty_string()
        {
            object dataOut;
            Login("ana");
            Assert.Equal(1, client.Generic(DBNull.Value, out dataOut));
            // Result 1 is the length of the array that DBNull became. dataOut holds user "ana",
            // then company null because AsignaEmpresa wasn't called, then the empty string.
            Assert.Equal(new object[] { "ana", null, "" }, dataOut);
        }

        [Fact]
        public void BuscarFechaServidor_returns_the_servers_date()
        {
            Login("ana");
            Assert.InRange(client.BuscarFechaServidor(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
        }

        [Fact]
        public void ActualizarSalidas_records_the_programs_exit()
        {
            // Using a user of its own makes the entry "salida NMPROG01" identify this test's call
            // in the static Salidas list.
            Login("salida");
            client.ActualizarSalidas("NMPROG01");
            Assert.Contains("salida NMPROG01", AppServerService.Salidas);
        }

        [Fact]
        public void BuscarPathProgramaArreglo_returns_a_path_per_program()
        {
            object pathsOut;
            Login("ana");
            client.BuscarPathProgramaArreglo(new object[] { "P1", "P2" }, "/p", "ADM", "ana", out pathsOut);
            // Company is null in this session and concatenates as nothing: null + "/" + "ADM" +
            // "/" + "P1" + ".exe " + "/p" gives "/ADM/P1.exe /p".
            Assert.Equal(new object[] { "/ADM/P1.exe /p", "/ADM/P2.exe /p" }, pathsOut);
        }

        [Fact]
        public void GenerarRMT_returns_the_servers_result()
        {
            Login("ana");
            Assert.Equal(2, client.GenerarRMT(new object[] { "2026", "12" }));
        }

        [Fact]
        public void AsignaEmpresa_sets_the_sessions_company()
        {
            object dataOut;
            Login("ana");
            client.AsignaEmpresa(new object[] { "EMP01" });
            client.Generic(new object[0], out dataOut);
            Assert.Equal(new object[] { "ana", "EMP01" }, dataOut);
        }

        [Fact]
        public void EjecutarSQL_returns_the_servers_result_data_and_error()
        {
            object dataOut;
            string error;
            Login("ana");
            Assert.Equal(1, client.EjecutarSQL(new object[] { "SELECT 1" }, out dataOut, out error));
            Assert.Equal(new object[] { null, "ana", "SELECT 1" }, dataOut);
            Assert.Equal("", error);

            lateReply.Operation = "EjecutarSQL";
            Assert.Throws<COMException>(() => client.EjecutarSQL(new object[] { "INSERT" }, out dataOut, out error));
            Assert.Equal(1, lateReply.Received);
        }

        [Fact]
        public void A_lost_connection_is_recovered_with_the_first_login()
        {
            object dataOut;
            string error;
            Login("ana");
            host.Close();
            StartServer();
            // The new host starts a new session with no user. The first call is expected to fail
            // and the next one to carry "ana" at index 1, which shows the client logged in again
            // with the first login's data.
            Assert.Throws<COMException>(() => client.EjecutarSQL(new object[] { "SELECT 1" }, out dataOut, out error));
            Assert.Equal(1, client.EjecutarSQL(new object[] { "SELECT 1" }, out dataOut, out error));
            Assert.Equal("ana", ((object[])dataOut)[1]);

            Login("");
            host.Close();
            StartServer();
            // The login sent again is now the empty one from Login(""), so its error text becomes
            // the exception message.
            Assert.Equal("Usuario no informado", Assert.Throws<COMException>(() => client.EjecutarSQL(new object[] { "SELECT 1" }, out dataOut, out error)).Message);

            host.Close();
            // With no server at all, ProgramLogin is expected to return 0 and report the problem
            // through error instead of throwing.
            Assert.Equal(0, client.ProgramLogin(new object[] { "ana" }, out dataOut, out error));
            Assert.NotEmpty(error);
        }

        [Fact]
        public void A_server_fault_reaches_the_caller_as_COMException()
        {
            object ownerData = null;
            Login("ana");
            Assert.Equal("Proveedor desconocido: ninguno", Assert.Throws<COMException>(() => client.AS_GetParams("ninguno", ref ownerData)).Message);
        }

        [Fact]
        public void Dispose_closes_the_channel_and_does_not_throw_once_the_server_is_lost()
        {
            Login("ana");
            client.Dispose();
            // A disposed client is expected to fail calls as COMException until Login opens it
            // again.
            Assert.Throws<COMException>(() => client.GenerarRMT(new object[0]));

            Login("ana");
            host.Close();
            Assert.Throws<COMException>(() => client.GenerarRMT(new object[0]));
            // Disposing after the server is gone must not throw, and the class's Dispose then
            // disposes the client a second time.
            client.Dispose();
        }
    }
}
