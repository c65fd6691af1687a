/*
 * Gates a web module's content behind a licence or trial check, keeping state in a small
 * DES-encrypted, Base64 text file whose four comma-separated fields are licence level (or trial
 * start day), next check day, invoice number and portal GUID. CheckLicense and CheckLicense2 each
 * read that file, creating a fresh trial record on first use, and ask a remote web service for the
 * current licence class when an invoice is stored and the check day has passed. They then write
 * the refreshed record and fill the given controls. SaveInvoiceNumber and DeactivateLicense
 * rewrite the record from the service's answer, and ClearTrialFile deletes it so the next check
 * starts a new trial.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace GalroVo.Library
{
    public class GalroVoLibrary
    {
        /// <summary>
        /// Key and IV shared by CharAddEnCode and CharAddDeCode; changing either makes every
        /// existing licence file undecodable, and both check methods then fall into their catch
        /// blocks.
        /// </summary>
        private static byte[] DESKey = { 0X01, 0X02, 0X03, 0X04, 0X05, 0X06, 0X07, 0X08 };
        private static byte[] DESIV = { 0X08, 0X07, 0X06, 0X05, 0X04, 0X03, 0X02, 0X01 };
        /// <summary>
        /// Trial length in days, compared with the whole-day difference between today and the trial
        /// start day.
        /// </summary>
        private int ExpiredDay = 30;
        /// <summary>
        /// Field initialisers read HttpContext.Current, so an instance can only be built while an
        /// HTTP request is being served; outside a request this throws before the constructor body
        /// runs.
        /// </summary>
        private string path = System.Web.HttpContext.Current.Request.PhysicalApplicationPath + @"DesktopModules\[FolderName]\Trial.txt";
        /// <summary>
        /// Marker file read by both checks: when it is absent or holds "license" (trimmed, any
        /// case) the full licence logic runs; any other text is handled as the trial build.
        /// </summary>
        private string path2 = System.Web.HttpContext.Current.Request.PhysicalApplicationPath + @"DesktopModules\[FolderName]\galrovo.txt";
        private string GUID = "";
        private string ModuleName = "";
        private string Domain = "";
        private string standardMsg = "";
        private string professionalMsg = "";
        private string enterpriseMsg = "";
        public string trialMsg = "<center> <span class=\"Normal\">Trial Version, </span><span class=\"Normal\">Powered By </span><a class=\"Normal\" style=\"color:red\"  href=\"http://www.vendor.example\">GalroVo</a></center>";
        public string trialMsg2 = "<br/><span class=\"Normal\">This is just trial version, and you can download official version in following URL. Then install it directly, data won't lose.</span><br/><a class=\"Normal\" target=\"_blank\"  href=\"http://www.vendor.example/FreeDownloads/UpgradeCenter.aspx\">http://www.vendor.example/FreeDownloads/UpgradeCenter.aspx</a>";
        public string overdueMsg = "<center><span class=\"Normal\" style=\"color:red\">It is overdue for this module! Please purchase a license.</span></center>";
        public string falseMsg = "<center><span class=\"Normal\" style=\"color:red\">Your module hasn't been authorized yet.</span></center>";
        public string expireMsg = "<span class=\"Normal\">  The trail version will expire in <span style=\"color:red\">[day]</span> days.</span>";
        public string oneportalMsg = "<center><span class=\"Normal\" style=\"color:red\"> Standard license can't be used on multiple portals.</span></center>";
        public string oneinstanceMsg = "<center><span class=\"Normal\" style=\"color:red\"> Professional license can't be used on multiple DNN instances.</span></center>";

        /// <summary>
        /// Fills the "[FolderName]" placeholder in both paths and stores the identity values sent
        /// to the web service. The Standard, Professional and Enterprise messages stay empty with
        /// this overload, so CheckLicense2 would show blank text for those levels.
        /// </summary>
        public GalroVoLibrary(string FolderName, string guid, string modulename, string url)
        {
            path = path.Replace("[FolderName]", FolderName);
            path2 = path2.Replace("[FolderName]", FolderName);
            GUID = guid;
            ModuleName = modulename;
            Domain = url;
        }

        /// <summary>
        /// Same as the four-argument constructor, plus the per-level messages that CheckLicense2
        /// displays for Standard, Professional and Enterprise licences.
        /// </summary>
        public GalroVoLibrary(string FolderName, string guid, string modulename, string url, string standard, string professional, string enterprise)
        {
            path = path.Replace("[FolderName]", FolderName);
            path2 = path2.Replace("[FolderName]", FolderName);
            GUID = guid;
            ModuleName = modulename;
            Domain = url;
            standardMsg = standard;
            professionalMsg = professional;
            enterpriseMsg = enterprise;
        }

        private string trialAtrr
        {
            get { return this.trialMsg; }
        }

        /// <summary>
        /// Returns whole days elapsed since DateTime.MinValue, because a TimeSpan built from the
        /// ticks counts from day zero; a value 1.5 days of ticks long gives 1. Subtracting two
        /// results yields a day difference.
        /// </summary>
        private int FormatDate(DateTime date)
        {
            // 最小时间单位是 tick（1 tick = 100 纳秒 = 千万分之一秒），注意：1 毫秒 = 10000 tick
            TimeSpan ts = new TimeSpan(date.Ticks);

            return (ts.Days);
        }

        /// <summary>
        /// Runtime check for a module page: it sets the literal to a notice or to empty and hides
        /// the panel when use is refused. Any exception ends in the outer catch, which shows the
        /// trial notice with the panel visible.
        /// </summary>
        public void CheckLicense(System.Web.UI.WebControls.Literal litLicense, System.Web.UI.WebControls.Panel plLicense)
        {
            try
            {
                string eval = "license";
                if (File.Exists(path2))
                {
                    eval = ReadFile(path2);
                }
                if (eval.Trim().ToLower() == "license")
                {
                    //檢查試用檔案是否存在
                    if (File.Exists(path) == false)
                    {
                        // Close releases the handle from File.Create so ReadFile can open the file
                        // right after.
                        File.Create(path).Close();
                    }
                    //檢查錄可文件
                    //0:levlnumer,1:current day,2:invoice number
                    string trialContent = ReadFile(path);

                    //第一次試用档为空
                    if (trialContent == "")
                    {
                        //FormatDate(DateTime.Now).ToString() 用来代表试用的起点
                        trialContent = CharAddEnCode(FormatDate(DateTime.Now).ToString() + "," + FormatDate(DateTime.Now).ToString() + ",null," + GUID);
                        // A new trial stores today's day number both as the level field, which is
                        // the trial start, and as the check day, with "null" as the invoice and
                        // this GUID as the portal.
                        WriteFile(trialContent, path);
                    }
                    //解码后
                    string trialDecodeContent = CharAddDeCode(trialContent);
                    // A record with fewer than four fields makes the indexing below throw, which
                    // the outer catch turns into the trial notice.
                    string[] tempStr = trialDecodeContent.Split(',');
                    //许可证类型
                    string levlnumber = tempStr[0];
                    string vaildDay = tempStr[1];
                    //付款码
                    string invoiceNumber = tempStr[2];
                    string PortalID = tempStr[3];
                    // The service is asked only when the stored check day is before today and an
                    // invoice exists. Writing today as the check day afterwards limits queries to
                    // about one a day.
                    if ((int)this.FormatDate(DateTime.Now) - Convert.ToInt32(vaildDay) > 0 && invoiceNumber != "null")
                    {
                        try
                        {
                            // A reply of "null" or "instandard" keeps the stored level, "error"
                            // returns without touching the file, and any other reply, including
                            // "false", "inprofessional" and class names such as "Standard",
                            // replaces the level.
                            net.galrovo.www.WebService WebService = new net.galrovo.www.WebService();

                            //更新的License class
                            string _licenseclass = WebService.CheckStatus(invoiceNumber, ModuleName, Domain, GUID);

                            //询问ws是否此 確認碼跟organization存不存在
                            if (_licenseclass == "false")
                            {
                                levlnumber = _licenseclass;
                            }
                            else if (_licenseclass == "null") { }
                            else if (_licenseclass == "error")
                            {
                                //只顯示Trail
                                litLicense.Text = "";
                                return;
                            }
                            else if (_licenseclass == "instandard") { }
                            else if (_licenseclass == "inprofessional")
                            {
                                levlnumber = _licenseclass;
                            }
                            else
                            {
                                levlnumber = _licenseclass;
                            }
                        }
                        catch
                        {
                            //只顯示Trail
                            litLicense.Text = "";
                            //記錄開始日時
                            trialContent = levlnumber + "," + FormatDate(DateTime.Now.AddMonths(1)).ToString() + "," + invoiceNumber + "," + PortalID;
                            // The record built on the line above sets the check day one month
                            // ahead, so while the service is unreachable it is not asked again for
                            // about a month.
                            trialContent = CharAddEnCode(trialContent);
                            WriteFile(trialContent, path);
                            return;
                        }

                        //Add Status
                        trialContent = levlnumber + "," + FormatDate(DateTime.Now).ToString() + "," + invoiceNumber + "," + PortalID;
                        // Persists the possibly updated level with today as the check day.
                        trialContent = CharAddEnCode(trialContent);
                        WriteFile(trialContent, path);
                    }
                    // A Standard licence is honoured only when this instance's GUID matches the
                    // portal stored in the record.
                    if (levlnumber == "Standard")
                    {
                        if (GUID == PortalID)
                        {
                            //Standard
                            litLicense.Text = "";
                        }
                        else
                        {
                            litLicense.Text = oneportalMsg + trialMsg;
                        }
                    }
                    else if (levlnumber == "Professional" || levlnumber == "Enterprise")
                    {
                        //Professional
                        litLicense.Text = "";
                    }
                    else if (levlnumber == "false")
                    {
                        // Refused states hide the panel, so the module content is not shown.
                        litLicense.Text = falseMsg + trialMsg;
                        plLicense.Visible = false;
                    }
                    else if (levlnumber == "instandard")
                    {
                        litLicense.Text = oneportalMsg + trialMsg;
                        plLicense.Visible = false;
                    }
                    else if (levlnumber == "inprofessional")
                    {
                        litLicense.Text = oneinstanceMsg + trialMsg;
                        plLicense.Visible = false;
                    }
                    else
                    {
                        //Trail
                        int days = (int)this.FormatDate(DateTime.Now) - Convert.ToInt32(levlnumber);

                        // Example: trial start day N and today N + 12 give days = 12, under 30, so
                        // only the trial banner shows; from N + 30 the overdue notice shows and
                        // the panel is hidden. A non-numeric level makes Convert throw, which the
                        // outer catch handles.
                        if (days < ExpiredDay)
                        {
                            litLicense.Text = trialMsg;
                        }
                        else
                        {
                            //Expiration
                            litLicense.Text = overdueMsg + trialMsg;
                            plLicense.Visible = false;
                        }
                    }
                }
                else
                {
                    // Trial build: the panel stays visible with the banner, and the licence file
                    // is never read.
                    plLicense.Visible = true;
                    litLicense.Text = trialMsg;
                }
            }
            catch
            {
                // Any failure, including a corrupt file, a bad Base64 string or a missing field,
                // falls back to the visible trial banner.
                plLicense.Visible = true;
                litLicense.Text = trialMsg;
            }
        }
        /// <summary>
        /// Same flow as CheckLicense, but aimed at a licence management screen: it shows the stored
        /// invoice, a per-level message and an Activate or Deactivate caption. It hides nothing.
        /// </summary>
        public void CheckLicense2(System.Web.UI.WebControls.Literal litLicense, System.Web.UI.WebControls.TextBox txtInvoiceNumber, System.Web.UI.WebControls.Button lbActive)
        {
            try
            {
                //檢查試用檔案是否存在
                if (File.Exists(path) == false)
                {
                    File.Create(path).Close();
                }
                //檢查錄可文件
                //0:levlnumer,1:current day,2:invoice number
                string trialContent = ReadFile(path);
                //第一次試用档为空
                if (trialContent == "")
                {
                    //FormatDate(DateTime.Now).ToString() 用来代表试用的起点
                    trialContent = CharAddEnCode(FormatDate(DateTime.Now).ToString() + "," + FormatDate(DateTime.Now).ToString() + ",null," + GUID);
                    WriteFile(trialContent, path);
                }
                //解码后
                string trialDecodeContent = CharAddDeCode(trialContent);
                string[] tempStr = trialDecodeContent.Split(',');
                //许可证类型
                string levlnumber = tempStr[0];
                string vaildDay = tempStr[1];
                //付款码
                string invoiceNumber = tempStr[2];
                //用于Enterprise
                string PortalID = tempStr[3];
                //判断整现时间与加密日期加加时间相差天数
                if (invoiceNumber != "null")
                {
                    // The textbox is filled before any service call, so the user sees the stored
                    // invoice even if the call below fails.
                    txtInvoiceNumber.Text = invoiceNumber;
                }
                // Same once-per-day service query rule as in CheckLicense.
                if ((int)this.FormatDate(DateTime.Now) - Convert.ToInt32(vaildDay) > 0 && invoiceNumber != "null")
                {
                    try
                    {
                        net.galrovo.www.WebService WebService = new net.galrovo.www.WebService();
                        //更新的License class
                        string _licenseclass = WebService.CheckStatus(invoiceNumber, ModuleName, Domain, GUID);

                        //询问ws是否此 確認碼跟organization存不存在
                        if (_licenseclass == "false")
                        {
                            levlnumber = _licenseclass;
                        }
                        else if (_licenseclass == "null") { }
                        else if (_licenseclass == "error")
                        {
                            //只顯示Trail
                            litLicense.Text = "";
                            return;
                        }
                        else if (_licenseclass == "instandard") { }
                        else if (_licenseclass == "inprofessional")
                        {
                            levlnumber = _licenseclass;
                        }
                        else
                        {
                            levlnumber = _licenseclass;
                        }
                    }
                    catch
                    {
                        //只顯示Trail
                        litLicense.Text = "";
                        //記錄開始日時
                        trialContent = levlnumber + "," + FormatDate(DateTime.Now.AddMonths(1)).ToString() + "," + invoiceNumber + "," + PortalID;
                        // No return follows, so the status write below also runs and its record,
                        // with today as the check day, replaces this one.
                        trialContent = CharAddEnCode(trialContent);
                        WriteFile(trialContent, path);
                    }

                    //Add Status
                    trialContent = levlnumber + "," + FormatDate(DateTime.Now).ToString() + "," + invoiceNumber + "," + PortalID;
                    trialContent = CharAddEnCode(trialContent);
                    WriteFile(trialContent, path);
                }
                // Levels that count as active switch the button to "Deactivate"; all other
                // outcomes offer "Activate".
                if (levlnumber == "Standard")
                {
                    if (GUID == PortalID)
                    {
                        //Standard
                        litLicense.Text = standardMsg;
                        lbActive.Text = "Deactivate";
                    }
                    else
                    {
                        litLicense.Text = oneportalMsg;
                        lbActive.Text = "Activate";
                    }
                }
                else if (levlnumber == "Professional")
                {
                    //Professional
                    litLicense.Text = professionalMsg;
                    lbActive.Text = "Deactivate";
                }
                else if (levlnumber == "Enterprise")
                {
                    //Enterprise
                    litLicense.Text = enterpriseMsg;
                    lbActive.Text = "Deactivate";
                }
                else if (levlnumber == "false")
                {
                    litLicense.Text = falseMsg;
                    lbActive.Text = "Activate";
                }
                else if (levlnumber == "instandard")
                {
                    litLicense.Text = oneportalMsg;
                    lbActive.Text = "Activate";
                }
                else if (levlnumber == "inprofessional")
                {
                    litLicense.Text = oneinstanceMsg;
                    lbActive.Text = "Activate";
                }
                else
                {
                    //Trail
                    int days = (int)this.FormatDate(DateTime.Now) - Convert.ToInt32(levlnumber);
                    lbActive.Text = "Activate";
                    if (days < ExpiredDay)
                    {
                        int i_days;
                        // Remaining days fill the "[day]" placeholder, for example 30 − 12 = 18.
                        i_days = ExpiredDay - days;
                        litLicense.Text = expireMsg.Replace("[day]", i_days.ToString());
                    }
                    else
                    {
                        //Expiration
                        litLicense.Text = overdueMsg;
                    }
                }
                string eval = "license";
                if (File.Exists(path2)) { eval = ReadFile(path2); }
                // The trial build appends the upgrade notice to whatever message was chosen above.
                if (eval.Trim().ToLower() != "license")
                {
                    litLicense.Text += trialMsg2;
                }
            }
            catch
            {
                // Any exception shows "not authorised" and offers activation.
                litLicense.Text = falseMsg;
                lbActive.Text = "Activate";
            }
        }
        /// <summary>
        /// Records an entered invoice number. The service reply becomes the level; if the reply is
        /// "null", the level already stored is kept. The portal field is set to this instance's
        /// GUID and the check day to today, so the next check queries the service no earlier than
        /// tomorrow. Every exception is swallowed, including the one ReadFile throws when the
        /// licence file does not exist.
        /// </summary>
        public void SaveInvoiceNumber(string InvoiceNumber)
        {
            try
            {
                string PortalID = GUID;
                net.galrovo.www.WebService WebService = new net.galrovo.www.WebService();
                string txid = WebService.CheckStatus(InvoiceNumber, ModuleName, Domain, GUID);
                // "null" keeps the current level: the trial start day during a trial, or an
                // existing class.
                if (txid == "null")
                {
                    string levlnumer = ReadFile(path);
                    if (levlnumer == "")
                    {
                        levlnumer = CharAddEnCode(FormatDate(DateTime.Now).ToString() + "," + FormatDate(DateTime.Now).ToString() + ",null," + GUID);
                        WriteFile(levlnumer, path);
                    }
                    //解码后
                    string trialDecodeContent = CharAddDeCode(levlnumer);
                    string[] tempStr = trialDecodeContent.Split(',');
                    //许可证类型
                    string levlnumber = tempStr[0];
                    txid = levlnumber;
                }
                string con = txid + "," + FormatDate(DateTime.Now).ToString() + "," + InvoiceNumber + "," + PortalID;
                con = CharAddEnCode(con);
                WriteFile(con, path);
            }
            catch
            {
            }
        }
        public void DeactivateLicense()
        {
            string trialContent = ReadFile(path);
            string trialDecodeContent = CharAddDeCode(trialContent);
            string[] tempStr = trialDecodeContent.Split(',');
            //许可证类型
            string levlnumber = tempStr[0];
            string vaildDay = tempStr[1];
            //付款码
            string invoiceNumber = tempStr[2];
            //用于Enterprise
            string PortalID = tempStr[3];
            net.galrovo.www.WebService WebService = new net.galrovo.www.WebService();
            WebService.DeactivateLicense(invoiceNumber, ModuleName, GUID);
            // The stored level becomes "false", and the portal field "null|null" no longer equals
            // any GUID. The old check day and invoice are kept, so a later check can still query
            // the service. With no try/catch here, a missing file or a failed service call reaches
            // the caller.
            string con = "false," + vaildDay + "," + invoiceNumber + ",null|null";
            con = CharAddEnCode(con);
            WriteFile(con, path);
        }
        /// <summary>
        /// 删除试用文档
        /// </summary>
        public void ClearTrialFile()
        {
            // After deletion, the next check or SaveInvoiceNumber call creates a fresh record with
            // today as the trial start.
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }
        /// <summary>
        /// Returns the trimmed file text; a missing file makes the StreamReader constructor throw.
        /// </summary>
        public string ReadFile(string filepath)
        {
            System.IO.StreamReader myStreamReader = new System.IO .StreamReader(filepath);
            string readtext = myStreamReader.ReadToEnd().ToString().Trim();
            myStreamReader.Close();
            myStreamReader.Dispose();
            return readtext;
        }
        /// <summary>
        /// Overwrites the whole file, creating it if needed, so each write holds exactly one
        /// record.
        /// </summary>
        public void WriteFile(string writetext, string filepath)
        {
            System.IO.StreamWriter myStreamWriter = new System.IO.StreamWriter(filepath);

            myStreamWriter.Write(writetext);

            myStreamWriter.Flush();
            myStreamWriter.Close();
            myStreamWriter.Dispose();
        }

        /// 解密程式
        private string CharAddDeCode(string Encode_String)
        {
            // Reverses CharAddEnCode: Base64 to bytes, then DES decryption with the shared key and
            // IV, read back as text. Input that is not valid Base64 or was made with another key
            // throws.
            DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
            byte[] buffer =
            Convert.FromBase64String(Encode_String);
            MemoryStream memStream = new MemoryStream(buffer);
            CryptoStream cryptStream = new CryptoStream(memStream,
            cryptoProvider.CreateDecryptor(DESKey, DESIV),
            CryptoStreamMode.Read);
            StreamReader myReader = new StreamReader(cryptStream);
            return myReader.ReadToEnd();

        }

        /// 加密程式
        private string CharAddEnCode(string Encode_String)
        {
            // Encrypts the text with DES using the shared key and IV and returns Base64, the
            // format stored in the licence file.
            DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
            MemoryStream memStream = new MemoryStream();
            CryptoStream cryptStream = new CryptoStream(memStream,
            cryptoProvider.CreateEncryptor(DESKey, DESIV),
            CryptoStreamMode.Write);
            StreamWriter myWriter = new StreamWriter(cryptStream);
            myWriter.Write(Encode_String);
            myWriter.Flush();
            // FlushFinalBlock writes the padded last block; without it the output is truncated and
            // cannot be decrypted.
            cryptStream.FlushFinalBlock();
            memStream.Flush();
            // GetBuffer can return unused capacity past the data, so only Length bytes are
            // encoded.
            return Convert.ToBase64String(memStream.GetBuffer(), 0, (int)memStream.Length);
        }
    }
}
