/*
 * Finds, fetches and starts updates for the add-in, and supplies path and version helpers for that
 * work. CheckForUpdates downloads an XML list of versions through the proxy chosen by GetProxy,
 * deserializes it and picks the highest version newer than the current one, optionally among
 * release builds only. The RunDrareRix methods start the separate DrareRix.exe helper with
 * positional arguments, most after copying it and its dependencies to a per-product temp folder;
 * each AnotheThread_ wrapper runs one on a background worker and discards exceptions. RunMSI hands
 * a package to msiexec, and the download handlers share UpdateInProgress and the published
 * UpdateInfo.
 */
using System;
using System.Linq;
using System.Text;
using System.Net;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Linq;
using System.Diagnostics;
using System.Security.Cryptography.Xml;




using System.ComponentModel;
using ObroVik.AddIns.Publish;
using ObroVik.AddIns.Common;
using System.Globalization;
using Version = System.Version;

namespace ObroVik.AddIns.Templates
{
    /// <summary>
    /// Being static, every field below is shared by all callers in the process.
    /// </summary>
    public static class Updater
    {
        #region variaveis

        /// <summary>
        /// Name that GetInfoFileUrl appends to an updates base URL.
        /// </summary>
        private static string infoFileName = "version_info.xml";
        /// <summary>
        /// Null until doDownloadComplete stores a result, which happens only after a download
        /// finishes without error or cancellation.
        /// </summary>
        private static UpdateInfo _updateInfo = null;
        /// <summary>
        /// No code in this class assigns this or _autoDetectUserName, so ProxyType reports
        /// AutoDetectProxy and AutoDetectUserName an empty string.
        /// </summary>
        private static ProxySettingsType _proxyType = ProxySettingsType.AutoDetectProxy;
        private static string _autoDetectUserName = string.Empty;
        /// <summary>
        /// Public and writable from outside; onDownloadFileCompleted resets it to false whether the
        /// download succeeded, failed or was cancelled.
        /// </summary>
        public static  Boolean UpdateInProgress = false;
        #endregion

        #region proprieades


        /// <summary>
        /// Информация об обновлениях
        /// </summary>
        public static UpdateInfo UpdateInfo
        {
            get { return _updateInfo; }
        }

        /// <summary>
        /// Тип используемых proxy
        /// </summary>
        public static ProxySettingsType ProxyType
        {
            get { return _proxyType; }
        }

        /// <summary>
        /// Если используется прокси сервер, определенный сервером автоматически, то это имя пользователя.
        /// </summary>
        public static string AutoDetectUserName
        {
            get { return _autoDetectUserName; }
        }

        /// <summary>
        /// Путь к каталогу где лежат файлы обновлений
        /// </summary>
        static string updatesDir
        {
            get
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                string path = new Uri(assembly.CodeBase).LocalPath;
                string dir = Path.GetDirectoryName(path);
                string updateDir = Path.Combine(dir, @"Updates");
                return updateDir;
            }
        }
        #endregion


        public static string GetDestinationFile(string msiUrl)
        {
            // Path.GetFileName also splits on forward slashes, so a URL ending in /setup.msi
            // yields setup.msi, and the result is that name inside the user's temp folder; no file
            // is created here.
            string fileName = Path.GetFileName(msiUrl);
            string tempdir = System.IO.Path.GetTempPath();
            string fileDest = System.IO.Path.Combine(tempdir, fileName);
            return fileDest;            
        }

        /// <summary>
        /// Проверка интернет-соединения
        /// </summary>
        /// <returns></returns>
        public static bool CheckForInternetConnection()
        {
            // The start time is taken so both outcomes can trace how long the probe took.
            DateTime start = DateTime.Now;
            try
            {
                // WebClient uses the system default proxy here, whereas PostRequestForUpdateInfo
                // picks its proxy through GetProxy.
                using (WebClient client = new WebClient())
                {
                    // Success means only that a response stream to a fixed external address could
                    // be opened; nothing is read from it.
                    using (client.OpenRead("http://www.google.com"))
                    {
                        var end = DateTime.Now;
                        Trace.WriteLine(string.Format("@@@ There is Internet Connection  {0} milliseconds.", end.Subtract(start).TotalMilliseconds));

                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, whether name resolution, timeout, proxy or HTTP error, is reported
                // as no connection rather than thrown.
                var end = DateTime.Now;
                Trace.WriteLine(string.Format("@@@ No InternetConnection  {0} milliseconds. /n Error: {1}", end.Subtract(start).TotalMilliseconds, ex.Message));
                return false;
            }
        }

        /// <summary>
        /// Получение ссылки для файла с информацией об обновлениях
        /// </summary>
        /// <param name="updatesUrl">Ссылка на каталог с обновлениями</param>
        /// <returns></returns>
        public static string GetInfoFileUrl(string updatesUrl)
        {
            // Plain concatenation with no separator added, so updatesUrl must end with a slash: a
            // base ending in /upd/ gives .../upd/version_info.xml.
            return string.Format("{0}{1}", updatesUrl, infoFileName);
        }

        /// <summary>
        /// Версия addin, которая вызвала данную функцию
        /// </summary>
        /// <returns>Версия сборки</returns>
        public static Version getCurrentVersion()
        {
            // Frame 0 is this method and frame 1 its caller, so frame 2 is the caller's caller;
            // the version comes from the assembly declaring that method, so the call must come
            // through one intermediate method inside the add-in.
            Assembly assembly = new StackFrame(2, false).GetMethod().DeclaringType.Assembly;
            Version ver = new Version(assembly.GetName().Version.ToString());
            if (ver.Major > 2000)
            {
                ver = new Version(string.Format("{0}.{1}.{2}", ver.Major - 2000, ver.Minor, ver.Build));
            }

            return ver;
        }


        public static Version getVersion(Assembly assembly)
        {
            // Same mapping as getCurrentVersion, applied to an assembly the caller supplies rather
            // than one found on the stack.
            Version ver = new Version(assembly.GetName().Version.ToString());
            if (ver.Major > 2000)
            {
                ver = new Version(string.Format("{0}.{1}.{2}", ver.Major - 2000, ver.Minor, ver.Build));
            }
            return ver;
        }

        /// <summary>
        /// Сравнение версий
        /// </summary>
        /// <param name="sNewVersion">Проверяемая версия</param>
        /// <param name="sOldVersion">Текущая версия</param>
        /// <returns></returns>
        public static bool isGreaterVersion(string sNewVersion, string sOldVersion)
        {
            // Both strings must parse as System.Version; null or malformed input throws instead of
            // returning false. Missing components rank lower, so "1.2.0" is greater than "1.2",
            // and "16.4" is greater than "16.3.9".
            Version newVersion = new Version(sNewVersion);
            Version oldVersion = new Version(sOldVersion);
            if (newVersion.CompareTo(oldVersion) > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Получение информации об обновлениях
        /// </summary>
        /// <param name="xml">XML String c информацией об обновлениях</param>
        /// <returns></returns>
        private static UpdateInfo getLastVersionInfo(string xml)
        {
            // Stays null unless some version element carries both a name and an installationUrl
            // attribute.
            UpdateInfo updateInfo = null;

            StringReader st = null;
            try
            {
                st = new StringReader(xml);
                XDocument xmldoc = XDocument.Load(st);

                if (xmldoc == null)
                {
                    return null;
                }
                // Descendants searches the whole tree and each qualifying element overwrites
                // updateInfo, so the last matching element in document order wins, not the highest
                // version number.
                var enumerable = xmldoc.Descendants("version");

                foreach (var element in enumerable)
                {
                    XAttribute aName = element.Attribute("name");
                    if (aName != null)
                    {
                        string sVersion = aName.Value;

                        // Elements lacking installationUrl are skipped entirely.
                        XAttribute aURL = element.Attribute("installationUrl");

                        if (aURL != null)
                        {
                            string sURL = aURL.Value;                            
                            try
                            {
                                var enumerableMessages = element.Descendants("messages");
                                // First throws when no messages element exists; the catch below
                                // then builds an UpdateInfo from the name and URL alone.
                                XElement messagesEl = enumerableMessages.First();

                                String message1 = string.Empty;
                                // Each optional child is read in its own try, so a missing element
                                // (Element returns null and .Value then throws) only leaves that
                                // one field empty.
                                try
                                {
                                   message1 = messagesEl.Element("userlinkmessage").Value;
                                }
                                catch
                                {
                                    message1 = string.Empty;
                                }

                                String message2 = string.Empty;
                                try
                                {
                                   message2 = messagesEl.Element("usernotemessage").Value;
                                }
                                catch
                                {
                                    message2 = string.Empty;
                                }

                                String updatelinkpage = string.Empty;
                                try
                                {
                                    updatelinkpage = messagesEl.Element("updatelinkpage").Value;
                                }
                                catch
                                {
                                    updatelinkpage = string.Empty;
                                }

                                String updatelinkfile = string.Empty;
                                try
                                {
                                    updatelinkfile = messagesEl.Element("updatelinkfile").Value;
                                }
                                catch
                                {
                                    updatelinkfile = string.Empty;
                                }

                                Boolean updateWhenOkClicked = false;
                                try
                                {
                                    // Convert.ToBoolean accepts "true" or "false" in any letter
                                    // case; any other text or a missing element leaves false.
                                    updateWhenOkClicked = Convert.ToBoolean(messagesEl.Element("updateWhenOkClicked").Value);
                                }
                                catch
                                {
                                    updateWhenOkClicked = false;
                                }
                                
                                updateInfo = new UpdateInfo(sVersion, sURL, message1, message2, updatelinkpage, updatelinkfile, updateWhenOkClicked);
                                
                            }
                            catch (Exception)
                            {
                                // Fallback without messages: only the version name and
                                // installation URL are kept.
                                updateInfo = new UpdateInfo(sVersion, sURL);
                            }
                        }
                    }
                    
                }
            }
            catch (Exception ex)
            {
                // A load failure is traced and swallowed, so the caller receives null rather than
                // an exception.
                Trace.WriteLine(ex.Message);                
            }
            finally
            {
                if (st != null)
                    st.Close();
                st = null;
            }
            return updateInfo;
        }

        private static void onDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // UserState must be the UpdateInfo passed when the download was started, with its
            // ProgressDialog already set.
            UpdateInfo info = (UpdateInfo)e.UserState;
            // Byte counts are shown in mebibytes to two decimals: 5,242,880 of 10,485,760 bytes
            // reads "5.00 of 10.00 MB".
            info.ProgressDialog.HintText = string.Format("{0:F2} of {1:F2} MB", Convert.ToDouble(e.BytesReceived) / 1024.0 / 1024.0, Convert.ToDouble(e.TotalBytesToReceive) / 1024.0 / 1024.0);
            // The percentage is reported against a fixed maximum of 100.
            info.ProgressDialog.SetProgressValue(e.ProgressPercentage, 100);
        }

        private static void onDownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            UpdateInfo info = null;
            try
            {
                // Cleared first so that an exception in the steps below cannot leave the flag set.
                UpdateInProgress = false;

                info = (UpdateInfo)e.UserState;
                // The dialog is closed and its reference dropped, and DoEvents lets the UI thread
                // process the close before the file checks run.
                info.ProgressDialog.CloseDialog();
                info.ProgressDialog = null;
                Application.DoEvents();

                // Cancelled and failed downloads delete any partial file and return early, so
                // _updateInfo is replaced only after a complete download.
                if (e.Cancelled)
                {
                    if (File.Exists(info.MsiPath))
                    {
                        File.Delete(info.MsiPath);
                    }
                    return;
                }
                if (e.Error != null)
                {
                    if (File.Exists(info.MsiPath))
                    {
                        File.Delete(info.MsiPath);
                    }
                    return;
                }

            }
            catch (Exception)
            {
            }
            // An exception inside the try is swallowed and control still reaches this call with
            // info as far as it was assigned.
            doDownloadComplete(info);   
        }

        private static void doDownloadComplete(UpdateInfo info)
        {
            try
            {
                // Publishing is a single reference assignment, so readers of UpdateInfo see either
                // the old object or the new one.
                _updateInfo = info;
            }
            catch (Exception)
            {
            }
        }

        private static void tryClearUpdatesFolder(UpdateInfo info)
        {
            try
            {
                // Only subfolders of Updates\1033 are examined; each one other than the folder
                // holding info.MsiPath is deleted recursively, and any I/O error ends the sweep
                // silently.
                string prodDir = Path.Combine(updatesDir, "1033");
                string[] directories = Directory.GetDirectories(prodDir);
                foreach (string dir in directories)
                {
                    // string.Compare here is case-sensitive, so the current download folder is
                    // kept only when its path matches exactly, letter case included.
                    if (string.Compare(dir, Path.GetDirectoryName(info.MsiPath)) != 0)
                    {
                        Directory.Delete(dir, true);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private static string getResponseRawString(HttpWebResponse response)
        {
            string responseString = string.Empty;
            try
            {
                // ContentLength is -1 when the server sends no length; only an explicit 0
                // short-circuits, and responses of unknown length are still read.
                if (response.ContentLength == 0)
                {
                    return string.Empty;
                }

                Stream stream = response.GetResponseStream();
                // The response's declared charset picks the decoder, with UTF-8 when none is
                // given; an unrecognized charset name throws and the catch leaves the empty
                // string.
                StreamReader streamReader = new StreamReader(stream, string.IsNullOrEmpty(response.CharacterSet) ? Encoding.UTF8 : Encoding.GetEncoding(response.CharacterSet));
                responseString = streamReader.ReadToEnd();
                streamReader.Close();
                stream.Flush();
                stream.Close();
            }
            catch (Exception)
            {
            }
            // Any read failure yields an empty string rather than an exception, which
            // CheckForUpdates treats as having no version data.
            return responseString;
        }

        public static IWebProxy GetProxy(string url)
        {
            Trace.WriteLine("@@@ GetProxy");

            Uri uri = new Uri(url);
            // With no default proxy configured, null is returned and the request goes direct.
            if(WebRequest.DefaultWebProxy == null)
            {
                return null;
            }
            // The default proxy returns the destination URI itself when that destination bypasses
            // the proxy, which the next check maps to null.
            Uri proxyUri = WebRequest.DefaultWebProxy.GetProxy(uri);
            if (proxyUri != null)
            {
                // A proxy with the https scheme is also refused, so the request goes direct.
                if (uri.Equals(proxyUri) || string.Compare(proxyUri.Scheme, "https", StringComparison.InvariantCulture) == 0)
                {
                    Trace.WriteLine("Updater.GetProxy return null " + proxyUri.Scheme);
                    return null;
                }

                Trace.WriteLine("Updater.GetProxy return " + proxyUri.ToString());

                IWebProxy proxy = null;
                // A new WebProxy is built from the resolved address so the logged-on user's
                // default credentials can be attached for proxies that ask for authentication.
                proxy = new WebProxy(proxyUri);
                proxy.Credentials = System.Net.CredentialCache.DefaultCredentials;
                
                return proxy;
            }
            else
            {
                return null;
            }
        }



        public static string PostRequestForUpdateInfo(string networkfile)
        {
            HttpWebRequest request = null;
            // No Method is set, so HttpWebRequest sends its default GET; ContentLength 0 declares
            // an empty body.
            request = (HttpWebRequest)WebRequest.Create(networkfile);
            // NoCacheNoStore forces a fresh copy from the server on every check instead of a
            // cached version list.
            request.CachePolicy = new System.Net.Cache.HttpRequestCachePolicy(System.Net.Cache.HttpRequestCacheLevel.NoCacheNoStore);
            request.UseDefaultCredentials = true;
            // A null proxy from GetProxy means a direct connection for this request.
            request.Proxy = GetProxy(networkfile);
            request.ContentLength = 0L;

            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            {
                // GetResponse throws WebException for error statuses such as 404 or 500, so this
                // check covers only other statuses that do not throw, for which null is returned.
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    return null;
                }
                return getResponseRawString(response);
            }
        }

        /// <summary>
        /// Proccess Check Update Info (version_additionalinfo.xml) in read only mode 
        /// </summary>
        /// <param name="updateInfo"></param>
        /// <param name="currentProductVersion"></param>
        /// <returns></returns>
        public static bool CheckForUpdates(out UpdateInfo updateInfo, string currentProductVersion, string versionAdditionalInfoFilePath, bool checkOnlyRelease, AutoUpdateSettings settings = null)
        {
            Logger.Log("CheckForUpdates"); 

            updateInfo = null;
            // When the settings report IsNextCheckLaterNow, no request is made and updateInfo
            // stays null.
            if(settings != null && settings.IsNextCheckLaterNow())
            {
                Logger.Log("IsNextCheckLaterNow"); 
                return false;
            }

            // Parsed outside the try, so a malformed currentProductVersion throws to the caller
            // instead of returning false.
            Version currentVersion = new Version(currentProductVersion);
            Logger.Log("currentVersion " + currentVersion.ToString()); 

            updateInfo = null;

            try
            {
                string responseString = string.Empty;
                try
                {
                    Logger.Log("before PostRequestForUpdateInfo " + versionAdditionalInfoFilePath); 
                    // A null result from a non-200 response makes the Length test below throw,
                    // which the outer catch turns into false.
                    responseString = PostRequestForUpdateInfo(versionAdditionalInfoFilePath);
                    Logger.Log("after PostRequestForUpdateInfo " + versionAdditionalInfoFilePath); 
				}
				catch(WebException ex)
				{
                    // Network and HTTP errors end the check with false while updateInfo is still
                    // null.
                    Logger.Log(ex);

                    responseString = string.Empty;
                    if (ex.Response != null && ex.Response is HttpWebResponse)
                    {
                        _ = (ex.Response as HttpWebResponse).StatusCode;
                    }

				    return false;
				}
                catch (Exception ex)
				{
                    Logger.Log(ex);

					return false;
				}

                // Starts from a default UpdateInfo; if the response is empty or no version
                // qualifies, this default object is still handed back through updateInfo.
                UpdateInfo newUpdateInfo = new UpdateInfo();
                Logger.Log("Update data from version_addinfo.xml");

                if (responseString.Length > 0)
                {
                    // A deserialization result of null leaves the default UpdateInfo untouched.
                    var product = ReadWriteSerializeHelper.GetFromString(responseString, typeof(VersionAdditionalInfo)) as VersionAdditionalInfo;
                    if(product != null)
                    {
                        // Sorted in place in ascending order of parsed Name so FindLast returns
                        // the highest qualifying version; a Name that does not parse throws and
                        // the outer catch returns false.
                        product.Product.Versions.Sort((x, y) => new Version(x.Name).CompareTo(new Version(y.Name)));
                        // A version qualifies when it is newer than the current one and, if
                        // checkOnlyRelease is set, marked Release. With 16.1, 16.2 (release) and
                        // 16.3 (not release) against current 16.1, release-only picks 16.2,
                        // otherwise 16.3.
                        var lastVersion = product.Product.Versions.FindLast(item => (!checkOnlyRelease || item.Release) && isGreaterVersion(item.Name, currentVersion.ToString()));
                        if (lastVersion != null)
                        {
                            newUpdateInfo.CurrentVersion = currentVersion.ToString();
                            newUpdateInfo.MsiUrl = lastVersion.MsiUrl;
                            // The message is copied into the existing LastVersionMessage object
                            // rather than replacing that reference.
                            newUpdateInfo.LastVersionMessage.CopyFrom(lastVersion.Message);
                            newUpdateInfo.Version = lastVersion.Name;
                            newUpdateInfo.LoaderUrl = lastVersion.LoaderUrl;
                            // LoaderFileName is overwritten only when the feed supplies one, so
                            // otherwise the UpdateInfo default stays.
                            if (!String.IsNullOrEmpty(lastVersion.LoaderFileName))
                            {
                                newUpdateInfo.LoaderFileName = lastVersion.LoaderFileName;
                            }
                        }
                    }
                }

                if(settings != null && settings.IsSkippedVersion(newUpdateInfo.Version))
                {
                    Logger.Log("IsSkippedVersion " + newUpdateInfo.Version); 
                }

                // updateInfo is assigned before the comparison, so the caller receives the
                // selected data even when false is returned.
                updateInfo = newUpdateInfo;
                // True when the Version now held parses greater than the current version; a
                // Version that fails to parse ends in the catch below with false.
                if(isGreaterVersion(newUpdateInfo.Version, currentVersion.ToString()))
                {
                    Logger.Log(string.Format("isGreaterVersion {0} {1}", newUpdateInfo.Version, currentVersion)); 
                    return true;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                return false;
            }
            return false;
        }

        #region lançamento do MSI


        public static void RunMSI(UpdateInfo info)
        {
            Trace.WriteLine("@@@ Updater.RunMSI begin");
            try
            {
                // msiexec runs as a separate process and is not waited on; this method returns
                // once it has started, and start failures are only traced.
                Process installProccess = new Process();
                installProccess.StartInfo.FileName = "msiexec.exe";
                // The package path is quoted so a path with spaces stays one argument; /i requests
                // an install of that package.
                installProccess.StartInfo.Arguments = string.Format("/i \"{0}\"", info.MsiPath);
                installProccess.StartInfo.CreateNoWindow = true;
                installProccess.Start();

            }
            catch (Exception ex)
            {
                Trace.WriteLine(" @@@ RunMSI exception = " + ex.Message);
            }
            finally
            {
                Trace.WriteLine("@@@ Updater.RunMSI end");
            }

        }

        #endregion

         

        #region Run in DrareRix

        /// <summary>
        /// Run InstallLaucher in background
        /// </summary>
        /// <param name="networkUpdate"></param>
        /// <param name="updateInfo"></param>
        public static void AnotheThread_AdxUpdateStart(INetworkUpdate networkUpdate, UpdateInfo updateInfo)
        {
            // Nothing is started unless LoaderUrl is non-empty.
            string loaderUrl = updateInfo.LoaderUrl;
            if (loaderUrl.Length > 0)
            {
                AbortableBackgroundWorker worker = new AbortableBackgroundWorker();
                worker.DoWork += new DoWorkEventHandler((s, e) =>
                {
                    try
                    {
                        // The proxy is resolved against the version info location rather than the
                        // loader URL, and any exception inside the worker is discarded.
                        networkUpdate.LaunchMSIUpdates(GetProxy(networkUpdate.VersionInfoFilePath()), loaderUrl);
                    }
                    catch (Exception)
                    {
                    }
                });
                // Returns at once; the launch happens on a worker thread and no completion handler
                // is attached.
                worker.RunWorkerAsync();
            }
        }


        /// <summary>
        /// Run DrareRix.exe to CheckNewVersion and Download It To File in AddinFolder ()
        /// </summary>
        /// <param name="product"></param>
        /// <param name="culture"></param>
        /// <param name="currentVersion"></param>
        /// <param name="versionAdditionalInfoPath"></param>
        public static void AnotheThread_RunDrareRixForCheckNewVersionToUpdateFile(Downloader_IxneNexProduct product, CultureInfo culture, string currentVersion, string versionAdditionalInfoPath, bool checkOnlyRelease)
        {
            // Same fire-and-forget pattern, with exceptions discarded inside DoWork.
            AbortableBackgroundWorker worker = new AbortableBackgroundWorker();
            worker.DoWork += new DoWorkEventHandler((s, e) =>
            {
                try
                {
                    RunDrareRixForCheckNewVersionToUpdateFile(product, culture, currentVersion, versionAdditionalInfoPath, checkOnlyRelease);
                }
                catch (Exception)
                {
                }
            });
            worker.RunWorkerAsync();                     
        }


        /// <summary>
        /// Run Installation
        /// </summary>
        /// <param name="product"></param>
        /// <param name="culture"></param>
        /// <param name="msiFilePath"></param>
        public static void AnotheThread_RunDrareRixForInstall(Downloader_Operation operation, Downloader_IxneNexProduct product, CultureInfo culture, string msiFilePath)
        {
            AbortableBackgroundWorker worker = new AbortableBackgroundWorker();
            // The only wrapper with a completion handler, and that handler only writes a trace
            // line.
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(abworker_RunWorkerCompleted);
            worker.DoWork += new DoWorkEventHandler((s, e) =>
            {
                try
                {
                    RunDrareRixForInstall(operation, product, culture, msiFilePath);
                }
                catch (Exception)
                {
                }
            });
            worker.RunWorkerAsync();
        }



        static void abworker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Trace.WriteLine("@@@ abworker_RunWorkerCompleted");
        }

        
        /// <summary>
        /// Return DrareRixFilePath location. given in AutoUpdateSettings or  AddinFolder
        /// </summary>
        /// <returns></returns>
        static string GetDrareRixFilePath()
        {
            // Settings are read again on each call, so a changed settings file applies to the next
            // launch.
            AutoUpdateSettings settings = AutoUpdateSettings.FromFile();
            // A configured path is used only when that file exists; otherwise DrareRix.exe is
            // expected next to this assembly.
            if (!string.IsNullOrEmpty(settings.DrareRixPath) && File.Exists(settings.DrareRixPath))
            { 
                return settings.DrareRixPath;
            }
            else
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                string path = new Uri(assembly.CodeBase).LocalPath;
                string dir = Path.GetDirectoryName(path);
                if (string.IsNullOrEmpty(dir))
                {
                    // An empty string makes each caller's File.Exists check fail, so nothing is
                    // launched.
                    return string.Empty;
                }
                string filePath = Path.Combine(dir, "DrareRix.exe");
                return filePath;
            }
        }

        public static void AnotheThread_RunDrareRixForDownloadAndInstall(INetworkUpdate networkUpdate, UpdateInfo updateInfo)
        {
            // The worker starts only when LoaderUrl is non-empty, while the helper is given MsiUrl
            // as the download address.
            string urlDownload = updateInfo.LoaderUrl;
            if (urlDownload.Length > 0)
            {
                AbortableBackgroundWorker worker = new AbortableBackgroundWorker();
                worker.DoWork += new DoWorkEventHandler((s, e) =>
                {
                    try
                    {
                        // Downloads into the per-product temp folder, passing the fixed mode
                        // strings WithUi and OnlyCancel unchanged.
                        RunDrareRixForDownloadAndInstall(networkUpdate.ProductCode, networkUpdate.Culture.Name, updateInfo.MsiUrl, GetUpdaterTempPath(networkUpdate.ProductCode), "WithUi", "OnlyCancel");
                    }
                    catch (Exception)
                    {
                    }
                });
                worker.RunWorkerAsync();
            }
        }


        /// <summary>
        /// Run DrareRix.exe to CheckNewVersion and Download It To Temp
        /// </summary>
        /// <param name="product"></param>
        /// <param name="culture"></param>
        /// <param name="currentVersion"></param>
        /// <param name="versionAdditionalInfoPath"></param>
        public static void AnotheThread_RunDrareRixForCheckNewVersion(Downloader_IxneNexProduct product, CultureInfo culture, string currentVersion, string versionAdditionalInfoPath, bool checkOnlyRelease)
        {
            AbortableBackgroundWorker worker = new AbortableBackgroundWorker();
            worker.DoWork += new DoWorkEventHandler((s, e) =>
            {
                try
                {
                    RunDrareRixForCheckNewVersion(product, culture, currentVersion, versionAdditionalInfoPath, checkOnlyRelease);
                }
                catch (Exception)
                {
                }
            });
            worker.RunWorkerAsync();          
        }

        public static void CopyFile(string fileName, string sourceDir, string destDir)
        {
            // Delete-then-copy is needed because File.Copy without the overwrite flag throws when
            // the target exists; a missing source throws FileNotFoundException to the caller.
            string sourceFile = Path.Combine(sourceDir, fileName);
            string destFile = Path.Combine(destDir, fileName); 
            Trace.WriteLine("@@@ CopyFile sourceFile "+ sourceFile);
            Trace.WriteLine("@@@ CopyFile destFile " + destFile);
            if (File.Exists(destFile))
            {
                Trace.WriteLine("@@@ DeleteFile destFile " + destFile);
                File.Delete(destFile);
            }
            File.Copy(sourceFile, destFile);
        }

        public static string GetUpdaterTempPath(Downloader_IxneNexProduct product)
        {
            string tempDirectory = Path.GetTempPath();
            // The folder is the product's enum name followed by "Downloader" inside the user temp
            // folder, created on first use.
            string productFolder = Path.Combine(tempDirectory, product.ToString() + "Downloader");
            if (!Directory.Exists(productFolder))
            {
                try
                {

                    Directory.CreateDirectory(productFolder);
                    return productFolder;
                }
                catch (Exception)
                {
                    // If creation fails the bare temp folder is returned instead, so callers
                    // always get a directory that exists.
                    return tempDirectory;
                }
            }
            else
                return productFolder;

        }

        public static string GetPrerequisitesSetupTempPath(Downloader_IxneNexProduct product)
        {
            // Nested under the updater temp folder; on creation failure that parent folder is
            // returned instead.
            string setupPath = GetUpdaterTempPath(product);
            string setupPrerequisitesPath = Path.Combine(setupPath, "Prerequisites");
            if (!Directory.Exists(setupPrerequisitesPath))
            {
                try
                {

                    Directory.CreateDirectory(setupPrerequisitesPath);
                    return setupPrerequisitesPath;
                }
                catch (Exception)
                {
                    return setupPath;
                }
            }
            else
                return setupPrerequisitesPath;
        }

        public static string CopyDownloaderToTempDir(string drareRixFilePath, Downloader_IxneNexProduct product)
        {
            Trace.WriteLine("@@@ CopyDownloaderToTempDir");
            try
            {
                // When the source is missing nothing is copied and the original path comes back.
                if (File.Exists(drareRixFilePath))
                {
                    string sourceDir = System.IO.Path.GetDirectoryName(drareRixFilePath);
                    Trace.WriteLine("@@@ sourceDir: " + sourceDir);
                    // destFile uses the source's own file name while the copy below always names
                    // DrareRix.exe, so a differently named source makes the existence check fall
                    // back to the original path.
                    string downloaderName = System.IO.Path.GetFileName(drareRixFilePath);

                    string newDownloaderFolder = GetUpdaterTempPath(product);
                    string destFile = Path.Combine(newDownloaderFolder, downloaderName);

                    // The helper and its fixed list of dependency files all come from the source
                    // folder; a missing one throws, the catch returns the original path, and files
                    // copied before it stay in temp.
                    CopyFile("DrareRix.exe", sourceDir, newDownloaderFolder);
                    CopyFile("adxPipeWrapper.dll", sourceDir, newDownloaderFolder);
                    CopyFile("ABSkin_2015.dll", sourceDir, newDownloaderFolder);
                    CopyFile("Microsoft.WindowsAPICodePack.dll", sourceDir, newDownloaderFolder);
                    CopyFile("Microsoft.WindowsAPICodePack.Shell.dll", sourceDir, newDownloaderFolder);

                    CopyFile("DevExpress.Data.v16.1.dll", sourceDir, newDownloaderFolder);
                    CopyFile("DevExpress.Printing.v16.1.Core.dll", sourceDir, newDownloaderFolder);
                    CopyFile("DevExpress.Utils.v16.1.dll", sourceDir, newDownloaderFolder);
                    CopyFile("DevExpress.XtraEditors.v16.1.dll", sourceDir, newDownloaderFolder);
                    Trace.WriteLine("@@@ CopyDownloaderToTempDir:" + destFile);

                    // The temp copy is launched only if it exists; otherwise the original location
                    // is used.
                    if (File.Exists(destFile))
                    {
                        return destFile;
                    }
                    else
                    {
                        return drareRixFilePath;
                    }
                }
                else
                {
                    Trace.WriteLine("@@@ CopyDownloaderToTempDir Do nothing");
                    return drareRixFilePath;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("@@@ CopyDownloaderToTempDir.Error: " + ex.Message);
            }
            return drareRixFilePath;
        }


        /// <summary>
        /// DrareRix CheckNewVersion and Download It To Addin_Folder
        /// </summary>
        /// <param name="product"></param>
        /// <param name="culture"></param>
        /// <param name="currentVersion"></param>
        /// <param name="versionAdditionalInfoPath"></param>
        public static void RunDrareRixForCheckNewVersionToUpdateFile(Downloader_IxneNexProduct product, CultureInfo culture, string currentVersion, string versionAdditionalInfoPath, bool checkOnlyRelease)
        {
            Trace.WriteLine("RunDrareRix start");
            // Unlike the other launchers, this one starts the helper from its original location
            // without a temp copy.
            string drareRixFilePath = GetDrareRixFilePath();
            if (!File.Exists(drareRixFilePath))
            {
                Trace.WriteLine("RunDrareRix file not exists " + drareRixFilePath);
                return;
            }

            try
            {
                Process process = new Process();
                process.StartInfo.FileName = drareRixFilePath;
                // Six positional arguments: operation, product name, culture name, current
                // version, the quoted info path, and the release-only flag as True or False.
                process.StartInfo.Arguments = string.Format("{0} {1} {2} {3} {4} {5}", Downloader_Operation.ONLY_CHECK_NEWVERSION.ToString(), product.ToString(), culture.Name, currentVersion, string.Format("\"{0}\"", versionAdditionalInfoPath), checkOnlyRelease.ToString());
                process.StartInfo.CreateNoWindow = false;
                // The process is started and not waited on; its outcome is not reported back to
                // this method.
                process.Start();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(" RunDrareRix exception = " + ex.Message);
            }
            finally
            {
                Trace.WriteLine("RunDrareRix end");
            }
        }

        /// <summary>
        /// Run Installation
        /// </summary>
        /// <param name="product"></param>
        /// <param name="culture"></param>
        /// <param name="msiFilePath"></param>
        public static void RunDrareRixForInstall(Downloader_Operation operation, Downloader_IxneNexProduct product, CultureInfo culture, string msiFilePath)
        {
            Trace.WriteLine("@@@ RunDrareRix start");
            string drareRixFilePath = GetDrareRixFilePath();
            if (!File.Exists(drareRixFilePath))
            {
                Trace.WriteLine("@@@ RunDrareRix file not exists " + drareRixFilePath);
                return;
            } 

            // Replaced by the temp copy when copying succeeds; otherwise the original path is
            // launched.
            drareRixFilePath = CopyDownloaderToTempDir(drareRixFilePath, product); 

            try
            {               
                Process process = new Process();
                process.StartInfo.FileName = drareRixFilePath;
                // Argument order: operation, product, culture name, the quoted MSI path, and the
                // Passive install mode name.
                process.StartInfo.Arguments = string.Format("{0} {1} {2} \"{3}\" {4}", operation.ToString(), product.ToString(), culture.Name, msiFilePath, Downloader_InstallMode.Passive.ToString());

                process.StartInfo.CreateNoWindow = false;
                process.Start();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(" RunDrareRix exception = " + ex.Message);
            }
            finally
            {
                Trace.WriteLine("RunDrareRix end");
            }


        }



        public static void RunDrareRixForDownloadAndInstall(Downloader_IxneNexProduct product, string localization, string msiURL, string downloadDir, string downloadMode, string installMode)
        {
            Trace.WriteLine("@@@ RunDrareRixForDownloadAndInstall start");

                // Same existence check and temp copy as the other launchers before the process
                // starts.
                string drareRixFilePath = GetDrareRixFilePath();
                if (!File.Exists(drareRixFilePath))
                {
                    Trace.WriteLine("@@@ RunDrareRix file not exists " + drareRixFilePath);
                    return;
                }
                drareRixFilePath = CopyDownloaderToTempDir(drareRixFilePath, product);                 
                Trace.WriteLine("@@@ RunDrareRixForDownloadAndInstall run " + drareRixFilePath);
                try
                {
                    Process process = new Process();
                    process.StartInfo.FileName = drareRixFilePath;
                    // Seven positional arguments; the MSI URL and download folder are quoted so
                    // either may contain spaces, and the two mode strings are passed as given.
                    process.StartInfo.Arguments = string.Format("{0} {1} {2} \"{3}\" \"{4}\" {5} {6}", Downloader_Operation.DOWNLOAD_INSTALL, product.ToString(), localization, msiURL, downloadDir, downloadMode, installMode);
                    process.StartInfo.CreateNoWindow = false;
                    Trace.WriteLine("@@@ RunDrareRixForDownloadAndInstall args: " + process.StartInfo.Arguments);


                    process.Start();
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(" RunDrareRix exception = " + ex.Message);
                }
                finally
                {
                    Trace.WriteLine("RunDrareRix end");
                }

        }

        /// <summary>
        /// Проверка необходимости обновлений
        /// </summary>
        /// <param name="product"></param>
        /// <param name="culture"></param>
        /// <param name="currentVersion"></param>
        /// <param name="versionAdditionalInfoFilePath"></param>
        public static void RunDrareRixForCheckNewVersion(Downloader_IxneNexProduct product, CultureInfo culture, string currentVersion, string versionAdditionalInfoFilePath, bool checkOnlyRelease)
        {
            Trace.WriteLine("@@@ RunDrareRixForCheckNewVersion start");
            //Выполняем поверку версии установленной и последней  в отдельном процессе

            //Если файл Downloader.exe находится в каталоге из  которого запустилось компилируемое addin то необходимо его скопировать 
            //в каталог с Temp
            string drareRixFilePath = GetDrareRixFilePath();
            if (!File.Exists(drareRixFilePath))
            {
                Trace.WriteLine("@@@ RunDrareRixForCheckNewVersion file not exists " + drareRixFilePath);
                return;
            }

            drareRixFilePath = CopyDownloaderToTempDir(drareRixFilePath, product);
            Trace.WriteLine("@@@ RunDrareRixForCheckNewVersion run " + drareRixFilePath);
            try
            {
                Process process = new Process();
                process.StartInfo.FileName = drareRixFilePath;
                // culture is formatted through CultureInfo.ToString, which yields its name such as
                // en-US, matching culture.Name used elsewhere; the seventh argument is the quoted
                // path of the auto-update settings file.
                process.StartInfo.Arguments = string.Format("{0} {1} {2} {3} {4} {5} {6}", Downloader_Operation.CHECK_NEWVERSION_DOWNLOAD_INSTALL, product.ToString(), culture, currentVersion, string.Format("\"{0}\"", versionAdditionalInfoFilePath), checkOnlyRelease.ToString(), string.Format("\"{0}\"",AutoUpdateSettings.GetSettingsFilePath()));
                process.StartInfo.CreateNoWindow = false;
                Trace.WriteLine("@@@ RunDrareRixForCheckNewVersion args: " + process.StartInfo.Arguments);

                // Started without waiting; any start failure is only traced below.
                process.Start();

            }
            catch (Exception ex)
            {
                Trace.WriteLine(" RunDrareRixForCheckNewVersion exception = " + ex.Message);
            }
            finally
            {
                Trace.WriteLine("RunDrareRixForCheckNewVersion end");
            }
        }


        #endregion

        /// <summary>
        /// Caminho do arquivo manifesto na pasta do addin
        /// </summary>
        /// <returns>Retorna o caminho do arquivo manifesto</returns>
        public static string GetManifestFilePath()
        {
            // Looks for the manifest beside this assembly, whichever process loaded it.
            return GetFilePathPlacedInAddFolder(Assembly.GetExecutingAssembly(), "adxloader.dll.manifest");
        }


        #region "helper methods"
        /// <summary>
        /// function to find a file in the directory in which the addin is running
        /// </summary>
        /// <param name="assembly"> assemblie of the addin </param>
        /// <param name="fileName"> the name of the file we want to localize </param>
        /// <returns> string containing the path of the file we want to directory of the addin.</returns>
        public static string GetFilePathPlacedInAddFolder(Assembly assembly, string fileName)
        {
            // CodeBase is a URI, so LocalPath converts it to a file path before the directory is
            // taken; nothing checks that the resulting file exists.
            string path = new Uri(assembly.CodeBase).LocalPath;
            string dir = Path.GetDirectoryName(path);
            // A null or empty directory yields an empty string rather than a bare file name.
            if (string.IsNullOrEmpty(dir))
            {
                return string.Empty;
            }
            string filePath = Path.Combine(dir, fileName);
            return filePath;
        }
        #endregion

        /// <summary>
        /// Hidden from COM, with explicit integer values; this class uses only AutoDetectProxy, as
        /// the default of _proxyType.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
        public enum ProxySettingsType
        {
            NoProxy = 0,
            AutoDetectProxy = 1,
            ManualProxy = 2,
            SystemProxy = 3,
        }
    }
}
