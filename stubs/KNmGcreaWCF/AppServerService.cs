// Stand-in for the application server behind the contract IKNmGcreaWCF, which can't be had here.
// It hosts ServiceReference.IAppServerService over net.tcp (security None) at the address given as its
// argument, prints a line for each call, and answers plainly from the call's arguments and from what
// earlier calls stored: the login's user and the company per session, the providers' rows for all.
namespace KNmGcreaWCF
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ServiceModel;
    using KNmGcreaBD.ServiceReference;

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, IncludeExceptionDetailInFaults = true)]
    public class AppServerService : IAppServerService
    {
        private static readonly Dictionary<string, List<object>> Providers = new Dictionary<string, List<object>>();
        public static readonly List<string> Salidas = new List<string>();

        private string user;
        private object company;

        public static void Main(string[] args)
        {
            ServiceHost host = new ServiceHost(typeof(AppServerService));
            KactusDiscovery.KnownTypesBehavior.Apply(host.AddServiceEndpoint(typeof(IAppServerService), new NetTcpBinding(SecurityMode.None), args[0]));
            host.Open();
            Console.WriteLine("Listening on " + args[0]);
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }

        private static void Print(string call, params object[] args)
        {
            Console.WriteLine(call + "(" + string.Join(", ", args.Select(Show)) + ")");
        }

        private static string Show(object value)
        {
            object[] values = value as object[];
            if (values != null) return "{" + string.Join(", ", values.Select(Show)) + "}";
            return value == null ? "null" : value is string ? "\"" + value + "\"" : value.ToString();
        }

        private static List<object> Provider(string name)
        {
            lock (Providers)
            {
                if (!Providers.ContainsKey(name)) throw new FaultException("Proveedor desconocido: " + name);
                return Providers[name];
            }
        }

        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            Print("AS_ApplyUpdates", ProviderName, Delta, MaxErrors, OwnerData);
            lock (Providers)
            {
                if (!Providers.ContainsKey(ProviderName)) Providers[ProviderName] = new List<object>();
                Providers[ProviderName].AddRange((object[])Delta);
            }
            ErrorCount = 0;
            return null;
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData)
        {
            Print("AS_GetRecords", ProviderName, Count, Options, CommandText, Params, OwnerData);
            object[] rows = Provider(ProviderName).Take(Count > 0 ? Count : int.MaxValue).ToArray();
            RecsOut = rows.Length;
            OwnerData = CommandText;
            return rows;
        }

        public object AS_DataRequest(string ProviderName, object[] Data)
        {
            Print("AS_DataRequest", ProviderName, Data);
            return new object[] { ProviderName, Data.Length, Data[0] };
        }

        public object AS_GetProviderNames()
        {
            Print("AS_GetProviderNames");
            lock (Providers) return string.Join(",", Providers.Keys);
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            Print("AS_GetParams", ProviderName, OwnerData);
            return Provider(ProviderName).Count;
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            Print("AS_RowRequest", ProviderName, Row, RequestType, OwnerData);
            return Provider(ProviderName)[Convert.ToInt32(Row)];
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            Print("AS_Execute", ProviderName, CommandText, Params, OwnerData);
            Params = Provider(ProviderName).Count;
            OwnerData = CommandText;
        }

        public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            Print("ProgramLogin", (object)pDataIN);
            user = pDataIN != null && pDataIN.Length > 0 ? pDataIN[0] as string : null;
            pDataOUT = new object[] { user, OperationContext.Current.SessionId };
            pStError = string.IsNullOrEmpty(user) ? "Usuario no informado" : "";
            return string.IsNullOrEmpty(user) ? 1 : 0;
        }

        public int Generic(object[] pDataIN, out object[] pDataOUT)
        {
            Print("Generic", (object)pDataIN);
            pDataOUT = new object[] { user, company }.Concat(pDataIN).ToArray();
            return pDataIN.Length;
        }

        public DateTime BuscarFechaServidor()
        {
            Print("BuscarFechaServidor");
            return DateTime.Now;
        }

        public void ActualizarSalidas(string pStCodProg)
        {
            Print("ActualizarSalidas", pStCodProg);
            lock (Salidas) Salidas.Add(user + " " + pStCodProg);
        }

        public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT)
        {
            Print("BuscarPathProgramaArreglo", pArrPrograma, pStParams, pStTipUsua, pStCodUsua);
            pDataOUT = pArrPrograma.Select(p => (object)(company + "/" + pStTipUsua + "/" + p + ".exe " + pStParams)).ToArray();
        }

        public int GenerarRMT(object[] pDataIN)
        {
            Print("GenerarRMT", (object)pDataIN);
            return pDataIN.Length;
        }

        public void AsignaEmpresa(object[] pDataIN)
        {
            Print("AsignaEmpresa", (object)pDataIN);
            company = pDataIN[0];
        }

        public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            Print("EjecutarSQL", (object)pDataIN);
            pDataOUT = new object[] { company, user, pDataIN[0] };
            pStError = "";
            return pDataIN.Length;
        }
    }
}
