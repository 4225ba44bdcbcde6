/*
 * Runs a Windows service that uses a one-second timer to finish startup and then do recurring
 * work, while five TCP listeners each serve accepted connections on their own threads. When a tick
 * succeeds at startup, ServiceStart loads parameters from the central database, deletes old log
 * rows, checks system locks and opens the listeners. Later ticks run the hourly licence check,
 * start the integration and carry-over threads, expire idle client rows and refresh exchange rates
 * on their intervals. The blnStart flag orders these phases: it stays true until startup succeeds,
 * and the accept loops run only while it is false. The client table and block list are shared
 * between the timer and the connection threads under a lock on dttClients.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using System.Timers;
using pumaMerkez;
using pumaSistem;
using pumaEntegrasyonAPI;

namespace pumaService
{
    /// <summary>
    /// Every member works on instance fields, so the timer thread and all connection threads of one
    /// instance share the same sockets, tables and stamps.
    /// </summary>
    public class pumaService : ServiceBase
    {
        /// <summary>
        /// Set true only after all five listeners have started; the accept loops skip accepting
        /// while it is false, and OnStop clears it first.
        /// </summary>
        bool blnOnline;
        /// <summary>
        /// Initialised true and not reassigned in this class; the accept loops also require it to
        /// be true.
        /// </summary>
        bool blnOnline2 = true;
        /// <summary>
        /// True from OnStart until ServiceStart succeeds. While it is true, each timer tick retries
        /// startup and the accept loops exit. OnStop reads it to know whether listeners and threads
        /// were left running.
        /// </summary>
        bool blnStart;
        /// <summary>
        /// One port per listener. ServiceStart binds each port on all interfaces, and if any port
        /// fails, the whole startup fails and is retried on the next tick.
        /// </summary>
        int intHostPort = 6830;
        int intHostPortMobile = 6302;
        int intHostPortRapor = 3663;
        int intHostPortEH = 5063;
        int intHostPortSube = 8350;

        /// <summary>
        /// Recreated on every ServiceStart call, so a retry after a failed start binds new listener
        /// objects.
        /// </summary>
        TcpListener tcpHost;
        TcpListener tcpHostMobile;
        TcpListener tcpHostRapor;
        TcpListener tcpHostEH;
        TcpListener tcpHostSube;

        Thread thrListenMobile;
        /// <summary>
        /// The per-connection thread fields keep only the most recent thread, because each accepted
        /// connection overwrites them.
        /// </summary>
        Thread thrMobile;
        Thread thrListenRapor;
        Thread thrRapor;
        Thread thrListenEH;
        Thread thrEH;
        Thread thrListenSube;
        Thread thrSube;
        Thread thrListen;
        Thread thrInit;
        Thread thrCheck;

        List<string> lstDays = new List<string>();

        /// <summary>
        /// One row per registered client, matched on IP, Programci and MusteriID. The table is also
        /// the lock object that guards itself and lstBlockIP across the connection threads, the
        /// timer and OnStop.
        /// </summary>
        DataTable dttClients;
        /// <summary>
        /// Filled from CRACK: messages. InitPUMAClient removes an entry the first time that IP
        /// registers again, so each entry turns away exactly one later registration.
        /// </summary>
        List<string> lstBlockIP = new List<string>();

        System.Timers.Timer tmrService;

        /// <summary>
        /// Last-run stamp per parameter code, plus the key "ClientChecklistZaman". Interval checks
        /// subtract these stamps from the tick time. Every code looked up in the timer must
        /// therefore have been added in ServiceStart, or the indexer throws KeyNotFoundException.
        /// </summary>
        Dictionary<string, DateTime> dicTimes = new Dictionary<string, DateTime>();

        /// <summary>
        /// Rows loaded from MerkezParametre for three groups. ServiceParams_Load adds defaults for
        /// the codes the service depends on.
        /// </summary>
        MerkezParametreList ServiceParams = new MerkezParametreList();

        /// <summary>
        /// Rebuilt on every startup. Its entries are checked once at startup and again on the ticks
        /// chosen in tmrService_Elapsed.
        /// </summary>
        List<SistemKilit> SistemKilitListe = new List<SistemKilit>();

        /// <summary>
        /// Started in OnStart and stopped in OnStop; it answers every request arriving on the EH
        /// port.
        /// </summary>
        API EntHavuzAPI = new API();

        /// <summary>
        /// Created on the first successful startup and refreshed with Yenile on later ones. Uygula
        /// runs on every tick once startup is done.
        /// </summary>
        HavuzEntegrasyon HavuzEntegre;

        /// <summary>
        /// Only prepares in-memory state; the database is first touched and the sockets first
        /// opened on the first timer tick after OnStart.
        /// </summary>
        public pumaService()
        {
            InitializeComponent();

            // Day names in Monday-first order.
            lstDays.Clear();
            lstDays.Add("Monday");
            lstDays.Add("Tuesday");
            lstDays.Add("Wednesday");
            lstDays.Add("Thursday");
            lstDays.Add("Friday");
            lstDays.Add("Saturday");
            lstDays.Add("Sunday");

            if (dttClients == null)
            {
                dttClients = new DataTable();
                // Tarih records the first registration. GirisTarih records the last contact, which
                // CheckPUMAClients compares against the ClientChecklist interval.
                dttClients.Columns.Add("Tarih", typeof(System.DateTime));
                dttClients.Columns.Add("IP", typeof(System.String));
                dttClients.Columns.Add("ProgramID", typeof(System.String));
                dttClients.Columns.Add("FirmaID", typeof(System.String));
                dttClients.Columns.Add("Programci", typeof(System.String));
                dttClients.Columns.Add("MusteriID", typeof(System.String));
                dttClients.Columns.Add("GirisTarih", typeof(System.DateTime));

                // With AllowDBNull false on all seven columns, adding a row with any column left
                // unset throws, so InitPUMAClient fills every column.
                foreach (DataColumn item in dttClients.Columns)
                {
                    item.AllowDBNull = false;
                }
            }

            // The 1000 ms interval is the heartbeat for startup retries and every recurring task.
            // The timer stays disabled until OnStart, so no tick runs before the service is
            // started.
            tmrService = new System.Timers.Timer(1000);
            tmrService.Enabled = false;
            tmrService.Elapsed += new System.Timers.ElapsedEventHandler(tmrService_Elapsed);
        }

        /// <summary>
        /// Does no startup work itself. Setting blnStart makes the first tick run ServiceStart, so
        /// OnStart returns quickly and a failed startup is retried every second.
        /// </summary>
        protected override void OnStart(string[] args)
        {
            // Blocks left over from a previous run are dropped on each start.
            lstBlockIP.Clear();
            blnStart = true;
            tmrService.Enabled = true;
            EntHavuzAPI.Baslat();
        }

        /// <summary>
        /// Stops ticks and the pool API first, then empties the client table under the same lock
        /// the connection threads use.
        /// </summary>
        protected override void OnStop()
        {
            tmrService.Enabled = false;
            blnOnline = false;
            EntHavuzAPI.Durdur();
            lock (dttClients)
            {
                dttClients.Rows.Clear();
                dttClients.AcceptChanges();
            }

            // While blnStart is still true, the listeners either were never created or were
            // already stopped by ServiceStart's failure path, and no accept threads were started.
            // Everything below is skipped in that case.
            if (blnStart) return;

            // Stopping a listener makes a blocked AcceptTcpClient throw, which the accept loops
            // swallow. With blnOnline already false the loops then only sleep, and the Abort calls
            // below end the threads.
            tcpHost.Stop();
            tcpHostMobile.Stop();
            tcpHostRapor.Stop();
            tcpHostEH.Stop();
            tcpHostSube.Stop();

            if (thrListen != null)
            {
                if (thrListen.IsAlive)
                {
                    thrListen.Abort();
                }
            }

            if (thrListenMobile != null)
            {
                if (thrListenMobile.IsAlive)
                {
                    thrListenMobile.Abort();
                }
            }

            if (thrListenRapor != null)
            {
                if (thrListenRapor.IsAlive)
                {
                    thrListenRapor.Abort();
                }
            }

            if (thrListenEH != null)
            {
                if (thrListenEH.IsAlive)
                {
                    thrListenEH.Abort();
                }
            }

            if (thrCheck != null)
            {
                if (thrCheck.IsAlive)
                {
                    thrCheck.Abort();
                }
            }

            if (thrListenSube != null)
            {
                if (thrListenSube.IsAlive)
                {
                    thrListenSube.Abort();
                }
            }

            // Polls every 100 ms until the integration thread clears Program.blnEntegrasyon.
            // OnStop does not return while that flag stays set.
            while (Program.blnEntegrasyon)
            {
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread every second and has two phases. While blnStart is true it
        /// only attempts startup; after that it runs the recurring tasks, each gated by its own
        /// interval. Any exception ends the service.
        /// </summary>
        private void tmrService_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (blnStart)
                {
                    // The timer is paused during startup because System.Timers.Timer raises
                    // Elapsed on pool threads even while an earlier handler is still running. A
                    // slow database connect would otherwise start overlapping startups.
                    tmrService.Enabled = false;
                    // Example: ServiceStart returns true, so blnStart becomes false and the five
                    // accept threads start. On false, blnStart stays true and the next tick one
                    // second later tries again.
                    blnStart = !ServiceStart();
                    if (!blnStart)
                    {
                        thrListen = new Thread(new ThreadStart(WaitForPUMAClients));
                        thrListenMobile = new Thread(new ThreadStart(WaitForPUMAMobile));
                        thrListenRapor = new Thread(new ThreadStart(WaitForPUMARapor));
                        thrListenEH = new Thread(new ThreadStart(WaitForPUMAEH));
                        thrListenSube = new Thread(new ThreadStart(WaitForPUMASube));

                        thrListen.Start();
                        thrListenMobile.Start();
                        thrListenRapor.Start();
                        thrListenEH.Start();
                        thrListenSube.Start();
                    }
                    tmrService.Enabled = true;
                    return;
                }

                TimeSpan span;
                DateTime ServiceTime = DateTime.Now;

                //Lisans Kontrol
                if (pumaLYS.KontrolZamani() == null)
                {
                    // With no previous licence check recorded, the check runs now. Otherwise it
                    // runs once 60 minutes have passed: a check done at minute 5 of an hour is
                    // repeated at minute 5 of the next hour.
                    pumaLYS.Kontrol();
                }
                else
                {
                    span = ServiceTime - pumaLYS.KontrolZamani().Value;
                    if (span.TotalMinutes >= 60)
                    {
                        pumaLYS.Kontrol();
                    }
                }

                // While pumaLYS.Suruyor is true, every remaining task of this tick is skipped.
                if (pumaLYS.Suruyor) return;

                //Sunucu parametreleri
                if ((ServiceParams.Count <= 0) || (dicTimes.Count <= 0) || Program.strMusteriID == "" || Program.strProgramID == "")
                {
                    // After startup, empty parameters or stamps, or an empty customer or program
                    // ID, count as fatal: the condition is logged and the service stops itself.
                    tmrService.Enabled = false;
                    Program.LogHataEx("DATA ERROR ON LOAD THE SETTING", null, false);
                    Stop();
                    return;
                }

                // The flag is set before the thread starts, so later ticks do not launch a second
                // integration run while one is active. OnStop and the mobile stock upload both
                // wait on this same flag.
                if (!Program.blnEntegrasyon)
                {
                    Program.blnEntegrasyon = true;
                    Thread thrServis = new Thread(new ThreadStart(ServisEntegrasyon.EntegreEt));
                    thrServis.Start();
                }

                // Same single-runner pattern as the integration thread, using blnDevirKontrol for
                // Devir.Kontrol.
                if (!Program.blnDevirKontrol)
                {
                    Program.blnDevirKontrol = true;
                    Thread thrDevir = new Thread(new ThreadStart(Devir.Kontrol));
                    thrDevir.Start();
                }

                if (HavuzEntegre != null)
                {
                    HavuzEntegre.Uygula();
                }

                // This is true on every tick of the midnight hour and on every tick of minute zero
                // in other hours. Example: 14:00:30 runs the checks, 14:01:00 does not, and
                // 00:37:00 does.
                if (ServiceTime.Hour == 0 || ServiceTime.Minute == 0)
                {
                    SistemKilitKontrol();
                }

                // Client expiry runs at most every 3 seconds. The stamp is updated before the
                // call, so a slow check does not make the next tick repeat it at once.
                span = ServiceTime - dicTimes["ClientChecklistZaman"];
                if (span.TotalSeconds >= 3)
                {
                    dicTimes["ClientChecklistZaman"] = ServiceTime;
                    CheckPUMAClients();
                } // CheckPUMAClients

                // Every parameter with a positive value is visited, but only TurkLira_Otomatik
                // acts. With the default of 60, exchange rates are refreshed once an hour, first
                // at 60 minutes after startup because the stamps start at the startup time.
                foreach (MerkezParametre prm in ServiceParams)
                {
                    // A zero or negative value turns that timed task off.
                    if (prm.SayisalDeger <= 0) continue;
                    span = ServiceTime - dicTimes[prm.Kod];
                    if (prm.Kod == "TurkLira_Otomatik")
                    {
                        if (span.TotalMinutes >= prm.SayisalDeger)
                        {
                            dicTimes[prm.Kod] = ServiceTime;
                            UpdateDailyExchanges();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The timer is disabled before logging and Stop, so no further tick runs while the
                // service shuts down.
                tmrService.Enabled = false;
                Program.LogHataEx("ERROR ON PUMA SERVICE TIMER", ex, false);
                Stop();
            }
        }

        /// <summary>
        /// Returns true only when the central database is reachable and all five listeners have
        /// started; false leaves blnStart true for a retry. Exceptions from loading parameters,
        /// CleanLog or the lock list are not caught here; they reach the timer handler, which stops
        /// the service.
        /// </summary>
        private bool ServiceStart()
        {
            SistemKilitListe.Clear();
            SqlConnection scn = new SqlConnection(Program.strConStrMerkez);
            // A connection failure is logged and returns false, so the whole startup is retried on
            // the next tick.
            try { scn.Open(); }
            catch (SqlException ex)
            {
                scn.Dispose();
                Program.LogHataEx("PUMA SERVICE SYSTEM ERROR", ex, false);
                return false;
            }

            // Parameters must load before CleanLog, which reads Log_Max_Gun from them. The
            // connection is closed before the rest of startup.
            ServiceParams_Load(scn);
            CleanLog(scn);
            scn.Close();
            scn.Dispose();

            SistemKilitListe = SistemKilit.KontrolListe();
            SistemKilitKontrol();

            if (HavuzEntegre == null)
            {
                HavuzEntegre = new HavuzEntegrasyon();
            }
            else
            {
                HavuzEntegre.Yenile();
            }

            // XMLKoru is forced to false on every start, whether the integration object is new or
            // refreshed.
            HavuzEntegre.XMLKoru = false;

            DateTime ServiceStartTime = DateTime.Now;

            // Every stamp starts at the startup time, so intervals count from startup.
            // Dictionary.Add throws on a duplicate code, so codes must be unique across the three
            // loaded groups.
            dicTimes.Clear();
            foreach (MerkezParametre prm in ServiceParams)
            {
                dicTimes.Add(prm.Kod, ServiceStartTime);
            }
            // Client expiry first runs 3 seconds after startup.
            dicTimes.Add("ClientChecklistZaman", ServiceStartTime);
            MerkezParametre prmSub = ServiceParams["ServisCfg", "ServisEntDurum"];
            // ServisEntDurum is stamped back by its own interval so it counts as due at once. With
            // the default of 3, the stamp is three minutes before startup. The default added in
            // ServiceParams_Load guarantees prmSub is not null here.
            dicTimes[prmSub.Kod] = ServiceStartTime.AddMinutes(prmSub.SayisalDeger * (-1));
            prmSub = ServiceParams["ServisCfg", "TurkLira_Kontrol"];
            dicTimes[prmSub.Kod] = ServiceStartTime;

            Program.GetIDs();

            // IPAddress.Any binds each port on every local interface.
            IPAddress ip = IPAddress.Any;
            tcpHost = new TcpListener(ip, intHostPort);
            tcpHostMobile = new TcpListener(ip, intHostPortMobile);
            tcpHostRapor = new TcpListener(ip, intHostPortRapor);
            tcpHostEH = new TcpListener(ip, intHostPortEH);
            tcpHostSube = new TcpListener(ip, intHostPortSube);

            try
            {
                // All five listeners must start. If any fails, for example because its port is in
                // use, all five are stopped so their ports are released before the next retry.
                tcpHost.Start();
                tcpHostMobile.Start();
                tcpHostRapor.Start();
                tcpHostEH.Start();
                tcpHostSube.Start();

                blnOnline = true;
            }
            catch (Exception ex)
            {
                blnOnline = false;
                tcpHost.Stop();
                tcpHostMobile.Stop();
                tcpHostRapor.Stop();
                tcpHostEH.Stop();
                tcpHostSube.Stop();
                Program.LogHataEx("PUMA SERVICE SYSTEM ERROR", ex, false);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Calls Kontrol on every entry. It runs once at startup and then on the timer ticks chosen
        /// by the hour/minute test.
        /// </summary>
        private void SistemKilitKontrol()
        {
            foreach (SistemKilit s in SistemKilitListe)
            {
                s.Kontrol();
            }
        }

        /// <summary>
        /// Escapes a value for a DataTable.Select expression by doubling single quotes: O'Neil
        /// becomes O''Neil. Null becomes an empty literal.
        /// </summary>
        private static string FilterLiteral(string Value)
        {
            return (Value ?? "").Replace("'", "''");
        }

        /// <summary>
        /// Select returns an array snapshot, so removing its rows does not disturb any enumeration
        /// of Rows. An empty filter removes nothing. The caller must hold the lock on dttClients.
        /// </summary>
        private void RemoveClientRows(string Filter)
        {
            if (Filter != "")
            {
                DataRow[] fRows = dttClients.Select(Filter);
                if ((fRows != null) && (fRows.Length > 0))
                {
                    foreach (DataRow fRow in fRows)
                    {
                        dttClients.Rows.Remove(fRow);
                    }
                    dttClients.AcceptChanges();
                }
            }
        }

        #region PUMA Clients Fonksiyonlari
        /// <summary>
        /// Client, Metot
        /// PUMA Clientlar geliyor mu diye bekler
        /// </summary>
        private void WaitForPUMAClients()
        {
            // Loops until blnStart becomes true again. Each accepted connection gets its own
            // thread, so a slow client does not hold up accepting.
            while (!blnStart)
            {
                if (blnOnline && blnOnline2)
                {
                    try
                    {
                        // AcceptTcpClient blocks until a connection arrives. An exception, such as
                        // the one thrown after the listener is stopped, is swallowed, and the
                        // continue skips the sleep.
                        TcpClient OurClient = tcpHost.AcceptTcpClient();
                        if (OurClient != null)
                        {
                            thrInit = new Thread(new ParameterizedThreadStart(InitPUMAClient));
                            thrInit.Start(OurClient);
                        }
                    }
                    catch { continue; }
                }

                // The sleep is reached after a successful accept or while the listener is offline.
                // It keeps the loop from spinning when blnOnline is false.
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Client, Metot
        /// PUMA Mobil Clientlar geliyor mu diye bekler
        /// </summary>
        private void WaitForPUMAMobile()
        {
            // Same accept pattern as WaitForPUMAClients, handing each connection to PUMAMobile.
            while (!blnStart)
            {
                if (blnOnline && blnOnline2)
                {
                    try
                    {
                        TcpClient OurClient = tcpHostMobile.AcceptTcpClient();
                        if (OurClient != null)
                        {
                            thrMobile = new Thread(new ParameterizedThreadStart(PUMAMobile));
                            thrMobile.Start(OurClient);
                        }
                    }
                    catch { continue; }

                }

                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Client, Metot
        /// PUMA Rapor Clientlari geliyor mu diye bekler
        /// </summary>
        private void WaitForPUMARapor()
        {
            // Same accept pattern, handing each connection to PUMARapor.
            while (!blnStart)
            {
                if (blnOnline && blnOnline2)
                {
                    try
                    {
                        TcpClient OurClient = tcpHostRapor.AcceptTcpClient();
                        if (OurClient != null)
                        {
                            thrRapor = new Thread(new ParameterizedThreadStart(PUMARapor));
                            thrRapor.Start(OurClient);
                        }
                    }
                    catch { continue; }
                }

                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Client, Metot
        /// PUMA Entegrasyon Clientlari geliyor mu diye bekler
        /// </summary>
        private void WaitForPUMAEH()
        {
            // Same accept pattern, handing each connection to PUMAEntegrasyon.
            while (!blnStart)
            {
                if (blnOnline && blnOnline2)
                {
                    try
                    {
                        TcpClient OurClient = tcpHostEH.AcceptTcpClient();
                        if (OurClient != null)
                        {
                            thrEH = new Thread(new ParameterizedThreadStart(PUMAEntegrasyon));
                            thrEH.Start(OurClient);
                        }
                    }
                    catch { continue; }
                }
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Client, Metot
        /// PUMA Sube Clientlari geliyor diye bekler
        /// </summary>
        private void WaitForPUMASube()
        {
            // Same accept pattern, handing each connection to PUMASube.
            while (!blnStart)
            {
                if (blnOnline && blnOnline2)
                {
                    try
                    {
                        TcpClient OurClient = tcpHostSube.AcceptTcpClient();
                        if (OurClient != null)
                        {
                            thrSube = new Thread(new ParameterizedThreadStart(PUMASube));
                            thrSube.Start(OurClient);
                        }
                    }
                    catch { continue; }
                }

                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Clientlarin cevaplarini verir
        /// </summary>
        /// <param name="PUMAClient"></param>
        private void InitPUMAClient(object PUMAClient)
        {
            // Handles one message. DISCONNECT returns the client table as XML; CRACK: adds an IP
            // to the block list; SERVISEXIT removes a client; anything else is a registration that
            // is answered with either an empty string or the licence key.
            if (PUMAClient == null) return;
            TcpClient OurClient = (TcpClient)PUMAClient;
            string result;
            try
            {
                NetworkStream ClientStream = OurClient.GetStream();
                result = pumaSistem.NetTools.ReceiveString(ClientStream);
                // The first 12 characters go to DecryptAES as its second argument and the rest as
                // the cipher text. A message shorter than 12 characters makes Substring throw, and
                // the catch below logs it.
                result = pumaSistem.CryptoString.DecryptAES(result.Substring(12), result.Substring(0, 12));
                // The lock is held for the whole exchange, including the network sends.
                // Registrations are therefore serialised with each other and with CheckPUMAClients
                // and OnStop.
                lock (dttClients)
                {
                    if (result == "DISCONNECT")
                    {
                        string strXML = "";
                        DataSet dataSet = new DataSet();
                        // The table is detached with Tables.Clear before the DataSet is disposed.
                        // A DataTable can belong to only one DataSet, so leaving it attached would
                        // make the next DISCONNECT's Tables.Add throw.
                        dataSet.Tables.Add(dttClients);
                        using (StringWriter writer = new StringWriter())
                        {
                            dataSet.WriteXml(writer);
                            strXML = writer.ToString();
                        }
                        dataSet.Tables.Clear();
                        dataSet.Dispose();
                        pumaSistem.NetTools.SendString(ClientStream, strXML);
                        OurClient.Client.Disconnect(false);
                        return;
                    } // Client Disconnect

                    // The message must be at least 26 characters long. The IP is read from index
                    // 19 to the end and trimmed. An unparsable address is ignored and a duplicate
                    // is not added again. Processing then goes on to the field split below.
                    if (result.StartsWith("CRACK:") && (result.Length >= 26))
                    {
                        OurClient.Client.Disconnect(false);

                        IPAddress ip = null;
                        IPAddress.TryParse(result.Substring(19).Trim(), out ip);
                        if (ip != null)
                        {
                            string strIP = ip.ToString();

                            if (lstBlockIP.IndexOf(strIP) < 0)
                            {
                                lstBlockIP.Add(strIP);
                            }
                        }
                    } // Client Clack Process

                    // Field order is IP, ProgramID, FirmaID, Programci, MusteriID and then a
                    // marker. Fewer than six fields ends the connection without a reply.
                    string[] arrClientInfo = result.Split(';');
                    if (arrClientInfo.Length < 6)
                    {
                        OurClient.Client.Disconnect(false);
                        return;
                    } // Null OR Empty client infos
                    if (arrClientInfo[5] == "SERVISEXIT")
                    {
                        // Values are escaped with FilterLiteral so a quote inside a field cannot
                        // break the Select expression.
                        string strFilter = "IP='" + FilterLiteral(arrClientInfo[0]) + "' and Programci = '" + FilterLiteral(arrClientInfo[3]) + "' and MusteriID='" + FilterLiteral(arrClientInfo[4]) + "'";
                        RemoveClientRows(strFilter);
                        OurClient.Client.Disconnect(false);
                        return;
                    } // Servis exit

                    // The block entry is removed as it is used, so only this one registration from
                    // that IP is refused.
                    if (lstBlockIP.IndexOf(arrClientInfo[0]) >= 0)
                    {
                        lstBlockIP.Remove(arrClientInfo[0]);
                        OurClient.Client.Disconnect(false);
                        return;
                    } // Client blocked disconnect

                    DataRow FirmaRow = null;
                    List<string> lstProcs = new List<string>();
                    // One pass finds the caller's existing row, where the last match wins, and
                    // collects the distinct IPs of all other rows. The caller's own IP is left
                    // out, so re-registering does not count against the limit.
                    foreach (DataRow dr in dttClients.Rows)
                    {
                        if (dr["IP"].ToString() == arrClientInfo[0] &&
                            dr["Programci"].ToString() == arrClientInfo[3] && dr["MusteriID"].ToString() == arrClientInfo[4])
                        {
                            FirmaRow = dr;
                        }
                        string strIP = dr["IP"].ToString();
                        if ((lstProcs.IndexOf(strIP) < 0) && (strIP != arrClientInfo[0]))
                        {
                            lstProcs.Add(strIP);
                        }
                    } // check client is it already in the list OR this ip in the list

                    pumaLYSData MusteriLisans = pumaLYS.Lisans();
                    string LicKey = MusteriLisans.PLData(true);

                    // If FirmaSayi is outside 0..10, the key is sent only when no other IP is
                    // registered. Otherwise the limit is Terminal(). Example: with Terminal() = 3
                    // and other IPs A, B and C, 3 >= 3 and an empty string is sent; with only A
                    // and B, the key is sent.
                    int intFirmalar = Program.FirmaSayi();
                    if ((intFirmalar < 0) || (intFirmalar > 10))
                    {
                        if (lstProcs.Count >= 1)
                        {
                            pumaSistem.NetTools.SendString(ClientStream, "");
                        }
                        else
                        {
                            pumaSistem.NetTools.SendString(ClientStream, LicKey);
                        }
                    }
                    else
                    {
                        int Terminaller = MusteriLisans.Terminal();
                        if (lstProcs.Count >= Terminaller)
                        {
                            pumaSistem.NetTools.SendString(ClientStream, "");
                        }
                        else
                        {
                            pumaSistem.NetTools.SendString(ClientStream, LicKey);
                        }
                    }

                    // The row is added or refreshed whatever reply was sent above.
                    DateTime ClientUpdateTime = DateTime.Now;
                    // A new row gets all seven columns with both times set to now. An existing row
                    // only refreshes GirisTarih, which keeps it alive in CheckPUMAClients while
                    // Tarih keeps the first registration.
                    if (FirmaRow == null)
                    {
                        FirmaRow = dttClients.NewRow();
                        FirmaRow["Tarih"] = ClientUpdateTime;
                        FirmaRow["IP"] = arrClientInfo[0];
                        FirmaRow["ProgramID"] = arrClientInfo[1];
                        FirmaRow["FirmaID"] = arrClientInfo[2];
                        FirmaRow["Programci"] = arrClientInfo[3];
                        FirmaRow["MusteriID"] = arrClientInfo[4];
                        FirmaRow["GirisTarih"] = ClientUpdateTime;
                        dttClients.Rows.Add(FirmaRow);
                        dttClients.AcceptChanges();
                    } // Add Client in the list
                    else
                    {
                        FirmaRow["GirisTarih"] = ClientUpdateTime;
                    } // Update Client in the list
                }
            }
            catch (Exception ex)
            {
                // Socket.Close(1000) waits up to 1000 seconds for queued data to be sent before
                // releasing the socket.
                OurClient.Client.Close(1000);
                Program.LogHataEx("PUMA CLIENT EXCHANGE ERROR", ex, false);
                return;
            }
            OurClient.Client.Disconnect(false);
            OurClient.Close();
        }

        /// <summary>
        /// PUMAMobil Uygulamasindan gelen istekleri yerine getirir
        /// </summary>
        /// <param name="PUMAMobile"></param>
        private void PUMAMobile(object PUMAMobile)
        {
            // The request is "<device>~<command>". The device number and command prefix select a
            // MobilCihaz record, and its Tip decides which handlers may run. Most handlers answer
            // with a single string or JSON.
            if (PUMAMobile == null) return;
            TcpClient OurClient = (TcpClient)PUMAMobile;
            NetworkStream ClientStream = OurClient.GetStream();
            pumaMerkez.MobilCihaz PUMAMobil = null;
            try
            {
                string strRequest = pumaSistem.NetTools.ReceiveString(ClientStream);
                // idx > 0 requires a non-empty device part. A request with no '~', or one that
                // starts with '~', uses a default MobilCihaz instead.
                int idx = strRequest.IndexOf('~');
                if (idx > 0)
                {
                    // The depot prefix is tested on the whole request before the device split and
                    // is answered by MobilDepo without a device lookup.
                    if (strRequest.StartsWith("PUMAMOBILDEPO:"))
                    {
                        MobilDepo.Istek Istek = new MobilDepo.Istek(strRequest);
                        MobilDepo.Sonuc Sonuc = Istek.Cevap();
                        pumaSistem.NetTools.SendString(ClientStream, Sonuc.JSON());
                        OurClient.Client.Disconnect(false);
                        return;
                    } // MOBIL->SERVIS DEPO URL CALISIYOR

                    string strCihazNo = strRequest.Substring(0, idx);
                    string strIslem = "";

                    if (strRequest.Length >= idx + 1)
                    {
                        strRequest = strRequest.Substring(idx + 1);
                    }

                    // The command prefix sets the device type passed to SelectMOC. The type stays
                    // empty when no prefix matches.
                    if (strRequest.StartsWith("PUMAMOBILKASA"))
                    {
                        strIslem = PUMAMOB.TIP_KASA;                        
                    }
                    if (strRequest.StartsWith("PUMAMOBILRAPOR"))
                    {
                        strIslem = PUMAMOB.TIP_RCMB;
                    }
                    if (strRequest.StartsWith("PUMAMOBILSATIN"))
                    {
                        strIslem = PUMAMOB.TIP_STMB;
                    }
                    if (strRequest.StartsWith("PUMAMOBILSUBE"))
                    {
                        strIslem = PUMAMOB.TIP_SUBE;
                    } // MOBIL TIP BELIRLEME

                    if (strIslem != "") //mobil gonderilen istek var
                    {
                        PUMAMobil = pumaMOC.SelectMOC(Program.strConStrMerkez, strCihazNo, strIslem);
                    }
                    else
                    {
                        PUMAMobil = pumaMOC.SelectMOC(Program.strConStrMerkez, strCihazNo, strIslem);
                    }
                } // Check pumamobil request
                else
                {
                    PUMAMobil = new MobilCihaz();
                } // If there are not parameter

                // Every handler below runs only for a device with ID > 0; otherwise nothing is
                // sent before the disconnect. The checks are not chained with else, so each
                // matching block sends its own reply.
                if (PUMAMobil.ID > 0)
                {
                    if (PUMAMobil.Tip == PUMAMOB.TIP_KASA)
                    {
                        // A transfer replies with Tamam when ServisEntegrasyon succeeds and with
                        // Hata otherwise; any other kasa command is answered by Uygula.
                        if (strRequest.StartsWith("PUMAMOBILKASATRANSFER"))
                        {
                            string cevap = pumaMobilKasa.Hata;
                            if (pumaMobilKasa.ServisEntegrasyon(PUMAMobil,strRequest))
                            {
                                cevap = pumaMobilKasa.Tamam;
                            }
                            pumaSistem.NetTools.SendString(ClientStream,cevap);
                        }
                        else
                        {
                            string strResult = pumaMobilKasa.Uygula(PUMAMobil, strRequest);
                            pumaSistem.NetTools.SendString(ClientStream, strResult);
                        }
                    }
                    if (PUMAMobil.Tip == PUMAMOB.TIP_SUBE)
                    {
                        // Branch devices go through a pumaMobilSube wrapper built from the
                        // selected device, with the same transfer/other split as kasa.
                        pumaMobilSube PUMAMobilS = new pumaMobilSube(PUMAMobil);                      
                        if (strRequest.StartsWith("PUMAMOBILSUBETRANSFER"))
                        {
                            string cevap = pumaMobilKasa.Hata;
                            if (PUMAMobilS.ServisEntegrasyon(strRequest))
                            {
                                cevap = pumaMobilSube.Tamam;
                            }
                            pumaSistem.NetTools.SendString(ClientStream, cevap);
                        }
                        else
                        {
                            string strResult = PUMAMobilS.Uygula(strRequest);
                            pumaSistem.NetTools.SendString(ClientStream, strResult);
                        }
                    }
                    if (strRequest == "PUMAMOBILCIHAZURL")
                    {
                        ArrayList data = pumaMOCAS.GetResetDataSQL(Program.strConStrMerkez, Program.strConStr, PUMAMobil);
                        // RECORDCOUNT counts the items before it is appended: five rows give
                        // "RECORDCOUNT=5" as the sixth element.
                        data.Add("RECORDCOUNT=" + data.Count.ToString());

                        pumaSistem.NetTools.SendString(ClientStream, pumaSistem.JSON.JsonEncode(data));
                    }

                    if (strRequest == "PUMAMOBILUPDATEURL")
                    {
                        ArrayList data = pumaMOCAS.GetUpdateDataSQL(Program.strConStrMerkez, Program.strConStr, PUMAMobil);
                        data.Add("RECORDCOUNT=" + data.Count.ToString());

                        pumaSistem.NetTools.SendString(ClientStream, pumaSistem.JSON.JsonEncode(data));
                    }

                    if (strRequest == "PUMAMOBILCIHAZURL_V2")
                    {
                        string strResult = pumaMOC.GetResetData(Program.strConStrMerkez, Program.strConStr, PUMAMobil, DateTime.Now);
                        // An empty result is answered with the literal DISCONNECT.
                        if (strResult == "")
                        {
                            pumaSistem.NetTools.SendString(ClientStream, "DISCONNECT");
                        }
                        else
                        {
                            pumaSistem.NetTools.SendString(ClientStream, strResult);
                        }
                    }

                    if (strRequest.StartsWith("PUMAMOBILUPDATEURL_V2:"))
                    {
                        // Splitting on ':' must give exactly two parts, the prefix and a 14-digit
                        // yyyyMMddHHmmss start time. An extra colon or an unparsable time is
                        // answered with DISCONNECT. A null provider means the current culture is
                        // used for parsing.
                        string[] strSplit = strRequest.Split(':');
                        if (strSplit.Length != 2)
                        {
                            pumaSistem.NetTools.SendString(ClientStream, "DISCONNECT");
                        }
                        else
                        {
                            DateTime StartDate = DateTime.Now;
                            if (!DateTime.TryParseExact(strSplit[1], "yyyyMMddHHmmss", null, DateTimeStyles.None, out StartDate))
                            {
                                pumaSistem.NetTools.SendString(ClientStream, "DISCONNECT");
                            }
                            else
                            {
                                string strResult = pumaMOC.GetUpdateData(Program.strConStrMerkez, Program.strConStr, PUMAMobil, StartDate, DateTime.Now);
                                if (strResult == "")
                                {
                                    pumaSistem.NetTools.SendString(ClientStream, "DISCONNECT");
                                }
                                else
                                {
                                    pumaSistem.NetTools.SendString(ClientStream, strResult);
                                }
                            }
                        }
                    }

                    if (strRequest == "PUMAMOBILRAPORURL")
                    {
                        ArrayList data = pumaMOC.GetData(Program.strConStr, PUMAMobil);
                        data.Add("RECORDCOUNT=" + data.Count.ToString());

                        pumaSistem.NetTools.SendString(ClientStream, pumaSistem.JSON.JsonEncode(data));
                    }

                    if (strRequest == "PUMAMOBILEIRSALIYE")
                    {
                        Hashtable res = new Hashtable();
                        res["SeriNo"] = pumaMOC.EIrsaliyeSeriNo(Program.strConStr, PUMAMobil);
                        // Both the UTC and the local server time use yyyyMMddHHmmss.
                        res["WorkTime"] = DateTime.UtcNow.ToString("yyyyMMddHHmmss");
                        res["WorkTimeLocal"] = DateTime.Now.ToString("yyyyMMddHHmmss");

                        pumaSistem.NetTools.SendString(ClientStream, pumaSistem.JSON.JsonEncode(res));
                    }

                    // The prefix is 29 characters, so Length > 30 needs at least two more
                    // characters. Everything after the first ':' is trimmed and passed on, so the
                    // text handed over still starts with STOKURL.
                    if (strRequest.StartsWith("PUMAMOBILSEVKIYATURL: STOKURL"))
                    {
                        string strResult = "DISCONNECT";

                        if (strRequest.Length > 30)
                        {
                            string strSend = (strRequest.Substring(strRequest.IndexOf(':') + 1)).Trim();
                            strResult = pumaMOC.SevkiyatIrsaliyeListe(PUMAMobil, Program.strConStr, strSend);
                        }

                        pumaSistem.NetTools.SendString(ClientStream, strResult);
                    }

                    // This prefix is 30 characters, so the bare prefix already passes Length > 29.
                    // The text passed on starts with DETAYURL.
                    if (strRequest.StartsWith("PUMAMOBILSEVKIYATURL: DETAYURL"))
                    {
                        string strResult = "DISCONNECT";

                        if (strRequest.Length > 29)
                        {
                            string strSend = (strRequest.Substring(strRequest.IndexOf(':') + 1)).Trim();
                            strResult = pumaMOC.SevkiyatIrsaliyeData(PUMAMobil, Program.strConStr, strSend);
                        }

                        pumaSistem.NetTools.SendString(ClientStream, strResult);
                    }

                    // The device part and its '~' were already removed, so the raw request
                    // contains a second '~'. The JSON after the first ':' must be an array;
                    // anything else makes the ArrayList cast throw, which the outer catch logs
                    // without a reply.
                    if (strRequest.StartsWith("~PUMAMOBILSTOK1") || strRequest.StartsWith("~PUMAMOBILSTOK~PUMAMOBILSTOK1"))
                    {
                        string strResult = "DISCONNECT";
                        if (strRequest.Length > 20)
                        {
                            DateTime ServiseEkleme = DateTime.Now;
                            ArrayList data = (ArrayList)pumaSistem.JSON.JsonDecode(strRequest.Substring(strRequest.IndexOf(':') + 1).Trim());
                            if (data == null)
                            {
                                data = new ArrayList();
                            }
                            if (data.Count > 0)
                            {
                                // Waits, polling every 10 ms, until the timer's integration thread
                                // is idle, so the queue inserts do not overlap with an integration
                                // run.
                                while (Program.blnEntegrasyon)
                                {
                                    Thread.Sleep(10);
                                }
                                SqlConnection sqlCon = new SqlConnection(Program.strConStrMerkez);
                                // If the connection cannot open, the socket is closed without any
                                // reply.
                                try
                                {
                                    sqlCon.Open();
                                }
                                catch
                                {
                                    sqlCon.Dispose();
                                    OurClient.Client.Close(1000);
                                    return;
                                }
                                ResultInfo Result = new ResultInfo(true, "", null);
                                SqlTransaction sqlTrans = sqlCon.BeginTransaction();
                                // All items go into one transaction under the key "STOKURL_<device
                                // id>_<yyyyMMddHHmmss>", with a 1-based sequence number. After the
                                // first failed save, later items are skipped, the transaction is
                                // rolled back and the reply stays DISCONNECT. On success the reply
                                // is RECORDCOUNT=<item count>.
                                for (int i = 1; i <= data.Count; i++)
                                {
                                    string strData = data[i - 1].ToString();
                                    string[] arrData = strData.Split(' ');
                                    if ((arrData.Length > 0) && arrData[0].StartsWith("#"))
                                    {
                                        strRequest = arrData[0].Substring(1).Trim();
                                    }
                                    if (Result.Success)
                                    {
                                        pumaMerkez.ServisEntegrasyon insServis = new pumaMerkez.ServisEntegrasyon(sqlCon, sqlTrans, PUMAMobil.VeriTabani,
                                            "STOKURL_" + PUMAMobil.ID.ToString() + "_" + ServiseEkleme.ToString("yyyyMMddHHmmss"), i)
                                        {
                                            Entegrason = pumaMerkez.ServisEntegrasyon.Entegrasyon.Kuyruk,
                                            KayitZamani = ServiseEkleme,
                                            EntegrasyonZamani = Tarih.Bos,
                                            Kayit = strData
                                        };
                                        Result = insServis.Save(sqlCon, sqlTrans);
                                    }
                                }
                                if (Result.Success)
                                {
                                    sqlTrans.Commit();

                                    strResult = "RECORDCOUNT=" + data.Count.ToString();
                                }
                                else
                                {
                                    sqlTrans.Rollback();
                                }
                                sqlTrans.Dispose();
                                sqlCon.Close();
                                sqlCon.Dispose();
                            } // Check ReceiveString[.Length]
                        } // Check ReceiveString
                        pumaSistem.NetTools.SendString(ClientStream, strResult);
                    }
                } // Check pumaMobil
            }
            catch (Exception ex)
            {
                OurClient.Client.Close(1000);
                Program.LogHataEx("PUMA MOBIL EXCHANGE ERROR", ex, false);
                return;
            }
            OurClient.Client.Disconnect(false);
        }


        /// <summary>
        /// PUMARapor servisine gelen istekleri yerine getirir
        /// </summary>
        /// <param name="client"></param>
        private void PUMARapor(object client)
        {
            // Reads one raw request, asks pumaRapor.Servis for the report and sends it back
            // encrypted, with no length framing.
            if (client == null) return;
            TcpClient OurClient = (TcpClient)client;
            try
            {
                NetworkStream ClientStream = OurClient.GetStream();
                byte[] bytesFrom = new byte[1024];
                // Only what the first read returns is used, at most 1024 bytes; a longer request
                // is cut off. Zero bytes means the peer closed, and the exception sends it to the
                // error log.
                int intRead = ClientStream.Read(bytesFrom, 0, 1024);
                if (intRead <= 0) throw new Exception();
                String strRead = Encoding.UTF8.GetString(bytesFrom, 0, intRead);

                pumaRapor.Servis PUMARapor = new pumaRapor.Servis(strRead);
                string strResult = PUMARapor.Rapor();
                if (strResult == "")
                {
                    strResult = "DATA ERROR ON LOAD THE REPORT";
                }

                // The random key from DeriveKey is sent in clear in front of the cipher text, and
                // the text is encrypted with "PUMA" plus that key. The reader splits off the
                // prefix to decrypt.
                string RndKey = Program.DeriveKey(6);
                strResult = RndKey + pumaSistem.CryptoString.EncryptAES(strResult, "PUMA" + RndKey);

                bytesFrom = Encoding.ASCII.GetBytes(strResult);
                ClientStream.Write(bytesFrom, 0, bytesFrom.Length);
            }
            catch (Exception ex)
            {
                OurClient.Client.Close(1000);
                Program.LogHataEx("PUMA REPORT EXCHANGE ERROR", ex, false);
                return;
            }
            OurClient.Client.Disconnect(false);
        }

        /// <summary>
        /// PUMAEntegrasyon servisine gelen istekleri yerine getirir
        /// </summary>
        /// <param name="client"></param>
        private void PUMAEntegrasyon(object client)
        {

            // Same single 1024-byte read as PUMARapor. The answer from EntHavuzAPI.Uygula is
            // written back as UTF-8 without framing.
            if (client == null) return;
            TcpClient OurClient = (TcpClient)client;
            try
            {
                NetworkStream ClientStream = OurClient.GetStream();
                byte[] bytesFrom = new byte[1024];
                int intRead = ClientStream.Read(bytesFrom, 0, 1024);
                if (intRead <= 0) throw new Exception();
                String strRead = Encoding.UTF8.GetString(bytesFrom, 0, intRead);

                string strResult = EntHavuzAPI.Uygula(strRead);
                bytesFrom = Encoding.UTF8.GetBytes(strResult);
                ClientStream.Write(bytesFrom, 0, bytesFrom.Length);
            }
            catch (Exception ex)
            {
                OurClient.Client.Close(1000);
                Program.LogHataEx("PUMA EXCHANGES V2 EXCHANGE ERROR", ex, false);
                return;
            }
            OurClient.Client.Disconnect(false);
        }

        private void PUMASube(object client)
        {
            // Reads a framed request, validates it, stores the raw request as a queued integration
            // entry, and always replies with a JSON Sonuc.
            if (client == null) return;
            TcpClient OurClient = (TcpClient)client;
            try
            {
                NetworkStream ClientStream = OurClient.GetStream();

                string strRead = pumaSistem.NetTools.ReceiveString(ClientStream);

                // Sonuc starts as a success. The checks below run in order and the first failure
                // becomes the reply.
                SubeServis.Sonuc Sonuc = SubeServis.Sonuc.Basarili("");

                SubeServis.Istek Istek = new SubeServis.Istek(strRead);
                if (!Istek.Sonuc.Tamam)
                {
                    Sonuc = Istek.Sonuc;
                }
                else if (Istek.Tanim == null)
                {
                    Sonuc = SubeServis.Sonuc.Hata("NOT DATA TRANSFER", "");
                }
                else if (Istek.SubeKod == "")
                {
                    Sonuc = SubeServis.Sonuc.Hata("NOT BRANCH NO", "");
                }
                else if (Istek.Tanim.ID == "")
                {
                    Sonuc = SubeServis.Sonuc.Hata("NOT STATE ID", "");
                }
                
                // A validation failure is answered and the connection closed before any database
                // work.
                if (!Sonuc.Tamam)
                {
                    pumaSistem.NetTools.SendString(ClientStream, Sonuc.JSON());
                    OurClient.Client.Disconnect(false);
                    return;
                }
  
                ServisFirmaBaglanti sfBaglanti = null;
                pumaMerkez.ServisEntegrasyon insServis = null;

                SqlConnection cnn = new SqlConnection(Program.strConStrMerkez);
                // A failed open turns Sonuc into an error. Every later step tests Sonuc.Tamam, so
                // the lookup and save are skipped.
                try
                {
                    cnn.Open();
                }
                catch (SqlException ex)
                {
                    cnn.Dispose();
                    Sonuc = SubeServis.Sonuc.Hata("ERROR #B000001", ex);
                }
                if (Sonuc.Tamam)
                {
                    // The branch connection is looked up by SubeKod; an ID of zero or less means
                    // no match and ends with an error reply.
                    sfBaglanti = new ServisFirmaBaglanti(cnn, null, 100, Istek.SubeKod);
                    if (sfBaglanti.ID <= 0)
                    {
                        Sonuc = SubeServis.Sonuc.Hata("ERROR #B000002", "");
                    }
                }
                if (Sonuc.Tamam)
                {
                    string strFirma = sfBaglanti.Firma + sfBaglanti.FirmaYil.ToString();
                    // The entry key combines the connection ID, Tanim.Tarih as yyyyMMddHHmmss and
                    // Tanim.ID. The firm database name is Firma followed by FirmaYil, and
                    // Tanim.SiraNo is the sequence number.
                    string strYer = "SubeISU_" + sfBaglanti.ID.ToString() + "_" + Istek.Tanim.Tarih.ToString("yyyyMMddHHmmss") + "_" + Istek.Tanim.ID;

                    insServis = new pumaMerkez.ServisEntegrasyon(cnn, null, strFirma, strYer, Istek.Tanim.SiraNo);

                    // The raw request is stored only when the entry's Kayit is empty. Otherwise
                    // the reply stays the initial success with empty text.
                    if (insServis.Kayit == "")
                    {
                        insServis.Kayit = strRead;
                        insServis.Entegrason = pumaMerkez.ServisEntegrasyon.Entegrasyon.Kuyruk;
                        ResultInfo ResSaveIns = insServis.Save(cnn, null);

                        if (ResSaveIns.Success)
                        {
                            Sonuc = SubeServis.Sonuc.ResultInfo(ResSaveIns, "SUCCESS", "");
                        }
                        else
                        {
                            Sonuc = SubeServis.Sonuc.ResultInfo(ResSaveIns, "ERROR #B000003", "");
                        }
                    }
                }

                // Reached on every path that gets this far, including after a failed open.
                cnn.Close();
                cnn.Dispose();

                pumaSistem.NetTools.SendString(ClientStream, Sonuc.JSON());
               
            }
            catch (Exception ex)
            {
                OurClient.Client.Close(1000);
                Program.LogHataEx("PUMASUBE", ex, false);
                return;
            }
            OurClient.Client.Disconnect(false);
        }
        #endregion

        #region Bakim Fonksiyonlari
        /// <summary>
        /// Ana PC yazilimin bilgilerini silen tasklar
        /// </summary>
        private void CheckPUMAClients()
        {
            // Falls back to 60 seconds if the parameter is absent. Example: a row last seen at
            // 10:00:00 is removed by the first check at or after 10:01:00, and checks run every 3
            // seconds or more.
            MerkezParametre prmCheckCl = ServiceParams["ServisCfg", "ClientChecklist"];
            if (prmCheckCl == null)
            {
                prmCheckCl = new MerkezParametre("ServisCfg","ClientChecklist");
                prmCheckCl.SayisalDeger = 60;
            }

            DateTime Now = DateTime.Now;
            // Expired rows are collected first and removed afterwards, because removing from Rows
            // inside its foreach throws InvalidOperationException.
            List<DataRow> lstRows = new List<DataRow>();
            lock (dttClients)
            {
                foreach (DataRow dr in dttClients.Rows)
                {
                    DateTime CheckTime = (DateTime)dr["GirisTarih"];
                    if ((Now - CheckTime).TotalSeconds >= prmCheckCl.SayisalDeger)
                    {
                        lstRows.Add(dr);
                    }
                } // Check all PUMA Client
                foreach (DataRow dr in lstRows)
                {
                    dttClients.Rows.Remove(dr);
                } // ClientChecklist
            }
        }

        //Gunluk doviz kurlarini gunceller
        private void UpdateDailyExchanges()
        {
            // Uses the current time as the rate date.
            UpdateDailyExchanges(DateTime.Now);
        }
        private void UpdateDailyExchanges(DateTime Tarih)
        {
            // A failed connection returns silently. The caller has already updated the stamp, so
            // the next attempt comes one full interval later.
            SqlConnection scn = new SqlConnection(Program.strConStrMerkez);
            try { scn.Open(); }
            catch { scn.Dispose(); return; }
            SqlTransaction trn = scn.BeginTransaction();
            // Commits only when GunlukKur_Guncelle reports success; otherwise every change in the
            // transaction is rolled back.
            if (DovizIslem.GunlukKur_Guncelle(scn, trn, Tarih))
            {
                trn.Commit();
            }
            else
            {
                trn.Rollback();
            }
            trn.Dispose();
            scn.Close();
            scn.Dispose();
        }

        /// <summary>
        /// Reloads parameters for three groups, then adds defaults for any missing ServisCfg code.
        /// This keeps the indexers in ServiceStart and CleanLog from returning null and the timer's
        /// Count check above zero.
        /// </summary>
        private void ServiceParams_Load(SqlConnection scn)
        {
            ServiceParams.Clear();
            ServiceParams.Load(scn, null, "SELECT * FROM MerkezParametre WHERE Grup1='ServisCfg' OR Grup1='DovizOto_Kur' OR Grup1='PUMASQL_Log'", "");

            //ServisEntDurum
            MerkezParametre prm = ServiceParams["ServisCfg", "ServisEntDurum"];
            if (prm == null)
            {
                prm = new MerkezParametre("ServisCfg", "ServisEntDurum");
                prm.SayisalDeger = 3;
                ServiceParams.Add(prm);
            }
            //TurkLira_Kontrol
            prm = ServiceParams["ServisCfg", "TurkLira_Kontrol"];
            if (prm == null)
            {
                prm = new MerkezParametre("ServisCfg", "TurkLira_Kontrol");
                prm.SayisalDeger = 60;
                ServiceParams.Add(prm);
            }
            //ClientChecklist
            prm = ServiceParams["ServisCfg", "ClientChecklist"];
            if (prm == null)
            {
                prm = new MerkezParametre("ServisCfg", "ClientChecklist");
                prm.SayisalDeger = 60;
                ServiceParams.Add(prm);
            }
            //Yedek
            prm = ServiceParams["ServisCfg", "Yedek"];
            if (prm == null)
            {
                prm = new MerkezParametre("ServisCfg", "Yedek");
                prm.SayisalDeger = 10;
                ServiceParams.Add(prm);
            }
            //TurkLira_Otomatik
            prm = ServiceParams["ServisCfg", "TurkLira_Otomatik"];
            if (prm == null)
            {
                prm = new MerkezParametre("ServisCfg", "TurkLira_Otomatik");
                prm.SayisalDeger = 60;
                ServiceParams.Add(prm);
            }
            //Log_Max_Gun
            prm = ServiceParams["ServisCfg", "Log_Max_Gun"];
            if (prm == null)
            {
                prm = new MerkezParametre("ServisCfg", "Log_Max_Gun");
                prm.SayisalDeger = 30;
                ServiceParams.Add(prm);
            }
        }

        /// <summary>
        /// Deletes log rows older than Log_Max_Gun days; zero or less turns the cleanup off.
        /// Example: 30 gives a cutoff of now minus 30 days. It runs once per successful connection
        /// in ServiceStart, and a failing delete propagates after the command is disposed.
        /// </summary>
        private void CleanLog(SqlConnection scn)
        {
            MerkezParametre MaxDays = ServiceParams["ServisCfg", "Log_Max_Gun"];
            if (MaxDays == null) return;
            if (MaxDays.SayisalDeger <= 0) return;

            string strSil = "DELETE FROM Log WHERE Tarih < @Tarih";
            DateTime LogTime = DateTime.Now.AddDays(MaxDays.SayisalDeger * (-1));

            // The cutoff is passed as a parameter, so the date is sent typed instead of formatted
            // into the SQL text.
            SqlCommand scmSil = new SqlCommand(strSil, scn, null);
            scmSil.Parameters.AddWithValue("@Tarih", LogTime);
            try
            {
                scmSil.ExecuteNonQuery();
            }
            finally
            {
                scmSil.Dispose();
            }
        }
        #endregion

        #region InitializeComponent
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Only the designer container is released here; listeners and threads are handled in
        /// OnStop.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            // 
            // pumaService
            // 
            this.AutoLog = false;
            this.ServiceName = "pumaService";

        }
        #endregion

        #endregion
    }
}
