/*
 * Sends account, version, server-list and forum requests to web endpoints and reports the results
 * through callbacks. Each public method only starts a coroutine. The coroutine posts a WWWForm,
 * yields until the WWW finishes, then parses the response and calls back on the main thread. A
 * transport error becomes the code -100, or false, null, an empty list or the string "-100",
 * depending on the callback type. Otherwise the server's JSON ReturnCode is passed on, usually
 * with 0 meaning success. The requests share no state except the url field. They run as coroutines
 * of this component, so deactivating or destroying its GameObject stops them, and their callbacks
 * never fire.
 */
using SimpleJson;
using System;
using System.Collections;
using System.Collections.Generic;
using AuthServer.Services;
using garnotix.units;
using UnityEngine;

namespace com.spring.paohuzi
{
    /// <summary>
    /// 账号http相关
    /// </summary>
    public class AccountHttp : MonoBehaviour
    {
        /// <summary>
        /// The base address that endpoint names such as "login.aspx" are appended to, so it must
        /// end with a slash. The forum and version requests use fixed addresses and ignore this
        /// field.
        /// </summary>
        public string url = "https://login.cardgame.example/";

        /// <summary>
        /// 账号登陆
        /// </summary>
        /// <param name="type">账号类型</param>
        /// <param name="appkey">游戏appkey</param>
        /// <param name="openId">openid</param>
        /// <param name="openKey">openkey</param>
        /// <param name="doLogin"> 登陆成功返回</param>
        /// <param name="doError">错误返回</param>
        public void login(AccountType type, string appkey, string openId, string openKey, Action<string> doLogin,
            Action<int, JsonObject> doError = null)
        {
            // Posts openId and openKey to login.aspx as username and password. On ReturnCode 0,
            // doLogin receives the Token Id string. On any other code, doError receives the code
            // and the parsed response.
            StartCoroutine(_login(type, appkey, openId, openKey, doLogin, doError));
        }

        /// <summary>
        /// 账号登陆U8
        /// </summary>
        /// <param name="aid">openid</param>
        /// <param name="token">openkey</param>
        /// <param name="doLogin"> 登陆成功返回</param>
        /// <param name="doError">错误返回</param>
        public void loginU8(string aid, string token, Action<Hashtable> doLogin = null,
            Action<int, Hashtable> doError = null)
        {
            // Unlike login, both callbacks receive Hashtables parsed by MiniJSON. On success
            // doLogin gets the whole Token object, not just its Id.
            StartCoroutine(_loginU8(aid, token, doLogin, doError));
        }

        /// <summary>
        /// 自有账号登陆
        /// </summary>
        /// <param name="name">用户名</param>
        /// <param name="psw">密码</param>
        /// <param name="doLogin">登陆成功返回</param>
        /// <param name="doError">错误返回</param>
        public void loginSpring(string name, string psw, Action<string> doLogin, Action<int, JsonObject> doError = null)
        {
            // Uses the same login.aspx request as login, sending the user name and password in the
            // username and password fields.
            StartCoroutine(_login(AccountType.Spring, null, name, psw, doLogin, doError));
        }

        /// <summary>
        /// 获取服务器列表
        /// </summary>
        public void getServerlist(Action<ArrayList> doAc)
        {
            // doAc receives the parsed list, or an empty ArrayList if the request fails.
            StartCoroutine(_getServerlist(doAc));
        }

        /// <summary>
        /// 自有账号注册
        /// </summary>
        /// <param name="name">用户名</param>
        /// <param name="psw">密码</param>
        /// <param name="email">安全邮箱</param>
        /// <param name="doRegist">注册成功返回</param>
        /// <param name="doError">错误返回</param>
        public void regist(string name, string psw, string email, Action<string> doRegist,
            Action<int, JsonObject> doError = null)
        {
            // Question and answer are passed as null, so only username, password and a non-empty
            // email are posted.
            StartCoroutine(_regist(name, psw, email, null, null, doRegist, doError));
        }

        /// <summary>
        /// 检查用户名是否可用
        /// </summary>
        /// <param name="name">用户名</param>
        /// <param name="doCheck">检测成功返回</param>
        public void checkAccount(string name, Action<bool> doCheck)
        {
            // doCheck receives true only when the server returns ReturnCode 0.
            StartCoroutine(_checkAccount(name, doCheck));
        }

        /// <summary>
        /// 版本号数据
        /// </summary>
        public void getVersionInformation(byte ChannelId, Action<ArrayList> doVersion = null)
        {
            // Builds the lookup key from the channel byte, so ChannelId 3 gives the key "Channe3"
            // in the version document.
            StartCoroutine(_getVersionInformation("Channe" + ChannelId, doVersion));
        }

        /// <summary>
        /// 修改密码
        /// </summary>
        /// <param name="username">用户名</param>
        /// <param name="password">旧密码</param>
        /// <param name="newPassword">新密码</param>
        /// <param name="doChange">返回码0：成功，3：密码错误</param>
        public void changePassword(string username, string password, string newPassword, Action<int> doChange)
        {
            // doChange receives the server ReturnCode, or -100 when the request itself fails.
            StartCoroutine(_changePassword(username, password, newPassword, doChange));
        }

        /// <summary>
        /// 通过手机验证修改密码
        /// </summary>
        /// <param name="username">用户名</param>
        /// <param name="phone">手机号</param>
        /// <param name="returnCode">验证码</param>
        /// <param name="newpwd">新密码</param> 
        /// <param name="doChange">返回码0：成功，</param>
        public void restPhone(string username, string phone, string returnCode, string newpwd, Action<int> doChange)
        {
            // The verification code is posted as Code and the new password as Password.
            StartCoroutine(_restPhone(username, phone, returnCode, newpwd, doChange));
        }


        /// <summary>
        /// 通过邮箱验证修改密码
        /// </summary>
        /// <param name="username">用户名</param>
        /// <param name="mail">邮箱</param>
        /// <param name="returnCode">验证码</param>
        /// <param name="newpwd">新密码</param> 
        /// <param name="doChange">返回码0：成功，</param>
        public void restMail(string username, string mail, string newpwd, string returnCode, Action<int> doChange)
        {
            // The argument order is username, mail, newpwd, returnCode, matching _restMail's
            // parameter order.
            StartCoroutine(_restMail(username, mail, newpwd, returnCode, doChange));
        }

        /// <summary>
        /// 绑定手机号
        /// </summary>
        /// <param name="username">用户名</param>
        /// <param name="pwd">密码</param>
        /// <param name="phone">手机号</param>
        /// <param name="returnCode">验证码</param>
        /// <param name="doBind">返回码 0成功 其他失败</param>
        public void bindPhone(string username, string pwd, string phone, string returnCode, Action<int> doBind)
        {
            // The current password is sent along with the phone number and code.
            StartCoroutine(_bindPhone(username, pwd, phone, returnCode, doBind));
        }

        /// <summary>
        /// 绑定机器码
        /// </summary>
        /// <param name="username">用户名</param>
        /// <param name="pwd">密码</param>
        /// <param name="device">机器码</param>
        /// <param name="doChange">返回码 0成功 其他失败</param>
        public void bindDevice(string username, string pwd, string device, Action<int> doChange)
        {
            // The device identifier is supplied by the caller, not read from SystemInfo as the
            // login requests do.
            StartCoroutine(_bindDevice(username, pwd, device, doChange));
        }


        /// <summary>
        /// 通过机器码重置密码
        /// </summary>
        /// <param name="username">用户</param>
        /// <param name="npwd">新密码</param>
        /// <param name="device">机器码</param>
        /// <param name="doChange">返回码 0成功  -11机器码无效</param>
        public void restDevice(string username, string npwd, string device, Action<int> doChange)
        {
            // npwd is sent in the Password field.
            StartCoroutine(_restDevice(username, npwd, device, doChange));
        }

        /// <summary>
        /// 解除机器码
        /// </summary>
        /// <param name="username">用户</param>
        /// <param name="npwd">密码</param>
        /// <param name="device">机器码</param>
        /// <param name="doChange">返回码 0成功  -2密码错误 -6机器码无效</param>
        public void removeDevice(string username, string npwd, string device, Action<int> doChange)
        {
            // npwd here is the current password, sent in the Password field.
            StartCoroutine(_removeDevice(username, npwd, device, doChange));
        }

        /// <summary>
        /// 绑定邮箱
        /// </summary>
        /// <param name="username">用户名</param>
        /// <param name="mail">邮箱</param>
        /// <param name="pwd">密码</param>
        /// <param name="doBind">返回码 0成功 其他失败</param>
        public void bindMail(string username, string mail, string pwd, string returnCode, Action<int> doBind)
        {
            // The mail address, password and verification code are posted to AddEmail.aspx.
            StartCoroutine(_bindMail(username, mail, pwd, returnCode, doBind));
        }
        /// <summary>
        /// 发贴
        /// </summary>
        /// <param name="username">用户名</param>
        /// <param name="subject">标题</param>
        /// <param name="message">换行用 &lt;br&gt;</param>
        /// <param name="doForum">返回码 0：成功</param>
        public void sendForum(string username, string password, string subject, string message, Action<int> doForum)
        {
            // ServerId is always the fixed string "15" here.
            StartCoroutine(_sendForum("15", username, password, subject, message, doForum));
        }
        /// <summary>
        /// 获取回贴
        /// </summary>
        /// <param name="username">用户</param>
        public void getForum(string username, Action<string> doChang)
        {
            // Uses the same fixed ServerId as sendForum, and doChang receives the raw response
            // text.
            StartCoroutine(_getForum("15", username, doChang));
        }

        //————————通信IEnumerator————————

        private IEnumerator _sendForum(string serverId, string username, string password, string subject, string message, Action<int> doChange)
        {
            // Posts to a fixed address rather than one built from url.
            WWWForm form = new WWWForm();
            form.AddField("ServerId", serverId);
            form.AddField("Username", username);
            form.AddField("Password", password);
            form.AddField("Subject", subject);
            form.AddField("Message", message);
            WWW www = new WWW("https://login.cardgame.example/NewThread.aspx", form);
            LogManager.debug("https://login.cardgame.example/NewThread.aspx");
            yield return www;

            // Both branches overwrite this value. A ReturnCode of null converts to 0 through
            // Convert.ToInt32(object).
            int code = 0;
            if (www.error != null)
            {
                LogManager.fail("发帖错误:", www.error);
                code = -100;
            }
            else
            {
                LogManager.debug("发帖返回", www.text);
                // The explicit cast throws if the body is not a JSON object. In that case the
                // coroutine stops and doChange is never called. The same holds for every parse
                // below.
                JsonObject ajaxData = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(www.text);
                code = Convert.ToInt32(ajaxData["ReturnCode"]);
            }
            if (doChange != null)
                doChange(code);
        }
        /// <summary>
        /// Nothing is parsed, so callers must tell the error string "-100" apart from a real
        /// response body.
        /// </summary>
        private IEnumerator _getForum(string serverId, string username, Action<string> doChange)
        {
            WWWForm form = new WWWForm();
            form.AddField("ServerId", serverId);
            form.AddField("Username", username);
            WWW www = new WWW("https://login.cardgame.example/MyThread.aspx", form);
            yield return www;

            if (www.error != null)
            {
                LogManager.fail("获取回帖错误:", www.error);
                if (doChange != null)
                    doChange("-100");
            }
            else
            {
                LogManager.debug("取回帖返回", www.text);
                if (doChange != null)
                    doChange(www.text);
            }
        }
        /// <summary>
        /// Links a device identifier to the account by posting it with the username and password to
        /// AddDevice.aspx.
        /// </summary>
        private IEnumerator _bindDevice(string username, string password, string deviceUniqueIdentifier, Action<int> doChange)
        {
            WWWForm form = new WWWForm();
            form.AddField("Username", username);
            form.AddField("Password", password);
            form.AddField("DeviceUniqueIdentifier", deviceUniqueIdentifier);
            WWW www = new WWW(url + "AddDevice.aspx", form);
            LogManager.debug(url + "AddDevice.aspx");
            yield return www;

            int code = 0;
            if (www.error != null)
            {
                LogManager.fail("绑定机器码错误", www.error);
                code = -100;
            }
            else
            {
                LogManager.debug("绑定机器码返回", www.text);
                JsonObject ajaxData = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(www.text);
                code = Convert.ToInt32(ajaxData["ReturnCode"]);
            }
            if (doChange != null)
                doChange(code);
        }
        /// <summary>
        /// Resets the password by device. The new password travels in the Password field next to
        /// the device identifier.
        /// </summary>
        private IEnumerator _restDevice(string username, string npwd, string deviceUniqueIdentifier, Action<int> doChange)
        {
            WWWForm form = new WWWForm();
            form.AddField("Username", username);
            form.AddField("Password", npwd);
            form.AddField("DeviceUniqueIdentifier", deviceUniqueIdentifier);
            WWW www = new WWW(url + "RestDevice.aspx", form);
            LogManager.debug(url + "RestDevice.aspx");
            yield return www;

            int code = 0;
            if (www.error != null)
            {
                LogManager.fail("通过机器码重置密码错误:", www.error);
                code = -100;
            }
            else
            {
                LogManager.debug("通过机器码重置密码返回", www.text);
                JsonObject ajaxData = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(www.text);
                code = Convert.ToInt32(ajaxData["ReturnCode"]);
            }
            if (doChange != null)
                doChange(code);
        }
        /// <summary>
        /// Sends the current password with the identifier to DelDevice.aspx.
        /// </summary>
        private IEnumerator _removeDevice(string username, string npwd, string deviceUniqueIdentifier, Action<int> doChange)
        {
            WWWForm form = new WWWForm();
            form.AddField("Username", username);
            form.AddField("Password", npwd);
            form.AddField("DeviceUniqueIdentifier", deviceUniqueIdentifier);
            WWW www = new WWW(url + "DelDevice.aspx", form);
            LogManager.debug(url + "DelDevice.aspx");
            yield return www;

            int code = 0;
            if (www.error != null)
            {
                LogManager.fail("解除机器错误:", www.error);
                code = -100;
            }
            else
            {
                LogManager.debug("解除机器返回", www.text);
                JsonObject ajaxData = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(www.text);
                code = Convert.ToInt32(ajaxData["ReturnCode"]);
            }
            if (doChange != null)
                doChange(code);
        }
        /// <summary>
        /// Sends the old password as Password and the new one as NewPassword.
        /// </summary>
        private IEnumerator _changePassword(string username, string password, string newPassword, Action<int> doChange)
        {
            WWWForm form = new WWWForm();
            form.AddField("Username", username);
            form.AddField("Password", password);
            form.AddField("NewPassword", newPassword);
            WWW www = new WWW(url + "ChangePassword.aspx", form);
            LogManager.debug(url + "ChangePassword.aspx");
            yield return www;

            int code = 0;
            if (www.error != null)
            {
                LogManager.fail("修改密码错误:", www.error);
                code = -100;
            }
            else
            {
                LogManager.debug("修改密码返回", www.text);
                JsonObject ajaxData = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(www.text);
                code = Convert.ToInt32(ajaxData["ReturnCode"]);
            }
            if (doChange != null)
                doChange(code);
        }

        /// <summary>
        /// The phone number, verification code and new password are posted together to
        /// RestPhone.aspx.
        /// </summary>
        private IEnumerator _restPhone(string username, string phone, string returnCode, string newpwd, Action<int> doChange)
        {
            WWWForm form = new WWWForm();
            form.AddField("Username", username);
            form.AddField("Phone", phone);
            form.AddField("Code", returnCode);
            form.AddField("Password", newpwd);
            WWW www = new WWW(url + "RestPhone.aspx", form);
            LogManager.debug(url + "RestPhone.aspx");
            yield return www;

            int code = 0;
            if (www.error != null)
            {
                LogManager.fail("通过手机验证码重置密码错误:", www.error);
                code = -100;
            }
            else
            {
                LogManager.debug("通过手机验证码重置密码返回", www.text);
                JsonObject ajaxData = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(www.text);
                code = Convert.ToInt32(ajaxData["ReturnCode"]);
            }
            if (doChange != null)
                doChange(code);
        }

        /// <summary>
        /// Mirrors _restPhone but sends Email instead of Phone.
        /// </summary>
        private IEnumerator _restMail(string username, string mail, string newpwd, string returnCode, Action<int> doChange)
        {
            WWWForm form = new WWWForm();
            form.AddField("Username", username);
            form.AddField("Email", mail);
            form.AddField("Code", returnCode);
            form.AddField("Password", newpwd);
            WWW www = new WWW(url + "RestEmail.aspx", form);
            LogManager.debug(url + "RestEmail.aspx");
            yield return www;

            int code = 0;
            if (www.error != null)
            {
                LogManager.fail("通过邮箱验证重置密码错误:", www.error);
                code = -100;
            }
            else
            {
                LogManager.debug("通过邮箱验证重置密码返回", www.text);
                JsonObject ajaxData = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(www.text);
                code = Convert.ToInt32(ajaxData["ReturnCode"]);
            }
            // This callback is invoked without the null check that the other requests use.
            doChange(code);
        }
        /// <summary>
        /// Posts the username, password, phone number and code to AddPhone.aspx.
        /// </summary>
        private IEnumerator _bindPhone(string username, string pwd, string phone, string returnCode, Action<int> doBind)
        {
            WWWForm form = new WWWForm();
            form.AddField("Username", username);
            form.AddField("Password", pwd);
            form.AddField("Phone", phone);
            form.AddField("Code", returnCode);
            WWW www = new WWW(url + "AddPhone.aspx", form);
            LogManager.debug(url + "AddPhone.aspx");
            yield return www;

            int code = 0;
            if (www.error != null)
            {
                LogManager.fail("绑定手机号错误:", www.error);
                code = -100;

            }
            else
            {
                LogManager.debug("绑定手机号返回", www.text);
                JsonObject ajaxData = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(www.text);
                code = Convert.ToInt32(ajaxData["ReturnCode"]);

            }
            if (doBind != null)
                doBind(code);
        }
        /// <summary>
        /// The response's ReturnCode is passed on unchanged, or -100 on a transport error.
        /// </summary>
        private IEnumerator _bindMail(string username, string mail, string pwd, string returnCode, Action<int> doBind)
        {
            WWWForm form = new WWWForm();
            form.AddField("Username", username);
            form.AddField("Password", pwd);
            form.AddField("Email", mail);
            form.AddField("Code", returnCode);
            WWW www = new WWW(url + "AddEmail.aspx", form);
            LogManager.debug(url + "AddEmail.aspx");
            yield return www;

            int code = 0;
            if (www.error != null)
            {
                LogManager.fail("添加与验证邮箱错误:", www.error);
                code = -100;
            }
            else
            {
                LogManager.debug("添加与验证邮箱返回", www.text);
                JsonObject ajaxData = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(www.text);
                code = Convert.ToInt32(ajaxData["ReturnCode"]);
            }
            if (doBind != null)
                doBind(code);
        }

        /// <summary>
        /// No form is posted. The current file time is appended as a query value, so each request
        /// URL differs and is not answered from a cache.
        /// </summary>
        private IEnumerator _getVersionInformation(string channe, Action<ArrayList> doVersion)
        {
            WWW www = new WWW("https://www.update.example/update/mangopdk.ini?time=" + DateTime.Now.ToFileTime());
            LogManager.debug("https://www.update.example/update/mangopdk.ini?time=" + DateTime.Now.ToFileTime());
            yield return www;
            // Logged on every completion, including when error is null.
            LogManager.debug("www.error=", www.error);
            if (www.error == null)
            {

                LogManager.debug(www.text);
                var str = www.text.Trim();
                // The trimmed body goes through ScriptDes.DecodeCallback before it is parsed as
                // JSON.
                str = ScriptDes.DecodeCallback(str);
                LogManager.debug(str);
                var ajaxData = (JsonObject) SimpleJson.SimpleJson.DeserializeObject(str);
                // The channel's entry is itself JSON text, so it is converted to a string and
                // parsed a second time.
                var jd = (JsonObject) SimpleJson.SimpleJson.DeserializeObject(ajaxData[channe].ToString());
                string VersionCode = jd["versionCode"].ToString();
                // This local url hides the field inside this block and leaves the field unchanged.
                string url = jd["url"].ToString();
                string forcedCode = jd["forcedCode"].ToString();
                // Callers read the list by position: index 0 is versionCode, 1 is url and 2 is
                // forcedCode.
                var arr = new ArrayList();
                arr.Add(VersionCode);
                arr.Add(url);
                arr.Add(forcedCode);
                if (doVersion != null)
                    doVersion(arr);
            }
            else
            {
                // doVersion receives null on a transport error, so callers must check for it
                // before indexing.
                if (doVersion != null)
                    doVersion(null);
            }
        }

        /// <summary>
        /// A transport error reports false, the same result as a name the server rejects, so
        /// callers cannot tell the two apart.
        /// </summary>
        private IEnumerator _checkAccount(string name, Action<bool> doCheck)
        {
            WWWForm form = new WWWForm();
            form.AddField("username", name);
            WWW www = new WWW(url + "CheckUserName.aspx", form);
            yield return www;

            if (www.error != null)
            {
                LogManager.fail("检测用户名错误:", www.error);
                if (doCheck != null)
                    doCheck(false);
                // Ends the coroutine so the error body is never parsed.
                yield break;
            }
            else
            {
                LogManager.debug("检测用户名返回", name, www.text);
            }
            JsonObject ajaxData = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(www.text);
            int code = Convert.ToInt32(ajaxData["ReturnCode"]);
            if (doCheck != null)
                doCheck(code == 0);
        }

        /// <summary>
        /// Unlike most requests here, the field names are lowercase. Optional fields are added only
        /// when they are non-empty.
        /// </summary>
        private IEnumerator _regist(string name, string psw, string email, string question, string answer,
            Action<string> doRegist, 
            Action<int, JsonObject> doError = null)
        {
            WWWForm form = new WWWForm();
            form.AddField("username", name);
            form.AddField("password", psw);
            if (!string.IsNullOrEmpty(email))
                form.AddField("email", email);
            if (!string.IsNullOrEmpty(question))
                form.AddField("passwordquestion", question);
            if (!string.IsNullOrEmpty(answer))
                form.AddField("passwordanswer", answer);


            WWW www = new WWW(url + "SignUp.aspx", form);
            yield return www;

            if (www.error != null)
            {
                LogManager.fail("注册错误:", www.error);
                // doError receives a null JsonObject on a transport error, so handlers must allow
                // for null.
                if (doError != null)
                    doError(-100, null);
            }
            else
            {
                LogManager.debug("注册返回", www.text);
                JsonObject ajaxData = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(www.text);
                int code = Convert.ToInt32(ajaxData["ReturnCode"]);
                if (code == 0)
                {
                    // On success the Token object replaces the outer response, and its Id is
                    // returned as the token string.
                    ajaxData = (JsonObject)ajaxData["Token"];
                    string token = ajaxData["Id"].ToString();
                    if (doRegist != null)
                        doRegist(token);
                }
                else
                {
                    if (doError != null)
                        doError(code, ajaxData);
                }
            }
        }

        private IEnumerator _login(AccountType type, string appkey, string openId, string openKey, Action<string> doLogin, Action<int, JsonObject> doError = null)
        {

            // The account fields are followed by five SystemInfo values, each with '<' and '>'
            // stripped. For example, a model "<abc>" is posted as "abc".
            WWWForm form = new WWWForm();
            form.AddField("username", openId);
            form.AddField("password", openKey);
            var di = SystemInfo.deviceModel;
            di = di.Replace("<", string.Empty);
            di = di.Replace(">", string.Empty);
            form.AddField("deviceModel", di);
            di = SystemInfo.deviceName;
            di = di.Replace("<", string.Empty);
            di = di.Replace(">", string.Empty);
            form.AddField("deviceName", di);
            di = SystemInfo.operatingSystem;
            di = di.Replace("<", string.Empty);
            di = di.Replace(">", string.Empty);
            form.AddField("operatingSystem", di);
            di = SystemInfo.deviceUniqueIdentifier;
            di = di.Replace("<", string.Empty);
            di = di.Replace(">", string.Empty);
            form.AddField("deviceUniqueIdentifier", di);
            di = SystemInfo.deviceType.ToString();
            di = di.Replace("<", string.Empty);
            di = di.Replace(">", string.Empty);
            form.AddField("deviceType", di);

            WWW www = new WWW(url + "login.aspx", form);
            yield return www;

            if (www.error != null)
            {
                LogManager.fail("登录错误:", www.error);
                if (doError != null)
                    doError(-100, null);
            }
            else
            {
                LogManager.debug("登录返回", www.text);
                JsonObject ajaxData = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(www.text);
                int code = Convert.ToInt32(ajaxData["ReturnCode"]);
                // Only ReturnCode 0 reaches doLogin. Every other code goes to doError along with
                // the full parsed response.
                if (code == 0)
                {
                    ajaxData = (JsonObject)ajaxData["Token"];
                    string token = ajaxData["Id"].ToString();
                    if (doLogin != null)
                        doLogin(token);
                }
                else
                {
                    if (doError != null)
                        doError(code, ajaxData);
                }
            }
        }


        private IEnumerator _loginU8(string aid, string token, Action<Hashtable> doLogin, Action<int, Hashtable> doError = null)
        {

            // uid is always posted as an empty string, and aid and token carry the credentials.
            WWWForm form = new WWWForm();
            form.AddField("aid", aid);
            form.AddField("uid", string.Empty);
            form.AddField("token", token);
            var di = SystemInfo.deviceModel;
            di = di.Replace("<", string.Empty);
            di = di.Replace(">", string.Empty);
            form.AddField("deviceModel", di);
            di = SystemInfo.deviceName;
            di = di.Replace("<", string.Empty);
            di = di.Replace(">", string.Empty);
            form.AddField("deviceName", di);
            di = SystemInfo.operatingSystem;
            di = di.Replace("<", string.Empty);
            di = di.Replace(">", string.Empty);
            form.AddField("operatingSystem", di);
            di = SystemInfo.deviceUniqueIdentifier;
            di = di.Replace("<", string.Empty);
            di = di.Replace(">", string.Empty);
            form.AddField("deviceUniqueIdentifier", di);
            di = SystemInfo.deviceType.ToString();
            di = di.Replace("<", string.Empty);
            di = di.Replace(">", string.Empty);
            form.AddField("deviceType", di);

            // The logged text shows a query string, but the request is a form POST to login.aspx.
            LogManager.debug(url + "login.aspx?aid="+aid+"&uid=");
            WWW www = new WWW(url + "login.aspx", form);
            yield return www;

            if (www.error != null)
            {
                LogManager.fail("登录错误:", www.error);
                if (doError != null)
                    doError(-100, null);
                yield break;
            }
            else
            {
                LogManager.debug("登录返回", www.text);
            }
            // MiniJSON yields a Hashtable, which matches the callback types of loginU8.
            var ajaxData = (Hashtable)MiniJSON.jsonDecode(www.text);
            int code = Convert.ToInt32(ajaxData["ReturnCode"]);
            if (code == 0)
            {
                // doLogin receives the whole Token table rather than a single Id.
                ajaxData = (Hashtable)ajaxData["Token"];
                if (doLogin != null)
                    doLogin(ajaxData);
            }
            else
            {
                if (doError != null)
                    doError(code, ajaxData);
            }
        }
        private IEnumerator _getServerlist(Action<ArrayList> doAc)
        {
            WWWForm form = new WWWForm();
            // The appname field always carries the fixed value "Lite".
            form.AddField("appname", "Lite");

            WWW www = new WWW(url + "serverlist.aspx", form);
            yield return www;
            // This log line is written after the response arrives, not before the request.
            LogManager.debug(url + "serverlist.aspx?appname=Lite");

            if (www.error != null)
            {
                LogManager.fail("获取服务器列表返回错误:", www.error);
                // An empty list on error looks the same as an empty server list to callers.
                if (doAc != null)
                    doAc(new ArrayList());
            }
            else
            {
                LogManager.debug("获取服务器列表返回", www.text);
                // The text is converted with the arrayListFromJson string extension.
                var list = www.text.arrayListFromJson();
                if (doAc != null)
                    doAc(list);
            }
        }
    }
}
