/*
 * Sends requests to the game server and hands each JSON reply to a callback as plain dictionaries
 * and lists. One Client lives on its own GameObject, created on the first GetInstance call. Each
 * API method builds a form, most with the stored user_id and login_hash, and posts it to baseUrl
 * plus the API name. A coroutine waits for the reply, converts it with ToPlain and calls the
 * callback; a transport error yields a reply holding only status "NG". Methods that pass a null
 * callback discard the reply.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// ゲームサーバとの通信。返答はIDictionary（リストはList&lt;object&gt;、要素はDictionary&lt;string, object&gt;）で渡す
/// </summary>
public class Client : MonoBehaviour {

	public delegate void ResponseCallback(IDictionary response);

	private static Client instance;

	// 接続先：環境変数 GAME_SERVER_URL があればそちら、なければ Define.BASE_URL
	private string baseUrl;

	public static Client GetInstance()
	{
		if (instance == null) {
			instance = new GameObject("Client").AddComponent<Client>();
			// The base URL is read once, when the instance is created; the API name is appended
			// with no separator, so the base must end with one.
			instance.baseUrl = Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? Define.BASE_URL;
		}
		return instance;
	}

	public ServerState IsReady()
	{
		// Returns Success unconditionally.
		return ServerState.Success;
	}

	public void CreateAccount(ResponseCallback cb)
	{
		Send("create_account", new WWWForm(), cb);
	}

	public void GetUserInitInfo(ResponseCallback cb)
	{
		Send("get_user_init_info", UserForm(), cb);
	}

	public void SetLoginBonusReceived(int type, int id)
	{
		WWWForm form = UserForm();
		form.AddField("type", type);
		form.AddField("id", id);
		Send("set_login_bonus", form, null);
	}

	public void SetAnswerAnalyze(int sex, int age)
	{
		WWWForm form = UserForm();
		form.AddField("sex", sex);
		form.AddField("age", age);
		Send("set_analyze", form, null);
	}

	public void SetAnswerPreReg()
	{
		Send("set_prereg", UserForm(), null);
	}

	public void SetAppPurchaseDataAndroid(string sku, string orderId, string signature, string json, ResponseCallback cb)
	{
		WWWForm form = UserForm();
		form.AddField("product_id", sku);
		form.AddField("order_id", orderId);
		form.AddField("signature", signature);
		form.AddField("json", json);
		Send("set_purchase_android", form, cb);
	}

	public void SetAppPurchaseDataIOS(string productId, string receipt, ResponseCallback cb)
	{
		WWWForm form = UserForm();
		form.AddField("product_id", productId);
		form.AddField("receipt", receipt);
		Send("set_purchase_ios", form, cb);
	}

	private WWWForm UserForm()
	{
		WWWForm form = new WWWForm();
		form.AddField("user_id", PlayerPrefs.GetString("user_id"));
		form.AddField("login_hash", PlayerPrefs.GetString("login_hash"));
		return form;
	}

	private void Send(string api, WWWForm form, ResponseCallback cb)
	{
		// A WWW built with a form sends a POST; the coroutine runs on this component, so
		// destroying the Client object stops pending replies.
		StartCoroutine(CoroutineSend(new WWW(baseUrl + api, form), cb));
	}

	private IEnumerator CoroutineSend(WWW www, ResponseCallback cb)
	{
		yield return www;
		IDictionary response;
		if (www.error != null) {
			Debug.Log("server error:" + www.error);
			response = new Dictionary<string, object>();
			response["status"] = "NG";
		} else {
			// The cast expects the top-level JSON to be an object; an array reply would throw
			// InvalidCastException.
			response = (IDictionary)ToPlain(JsonMapper.ToObject(www.text));
		}
		if (cb != null) {
			cb(response);
		}
	}

	/// <summary>
	/// Walks the LitJson tree recursively: objects become Dictionary&lt;string, object&gt;, arrays
	/// List&lt;object&gt;, and numbers double, long or int by their JSON kind. For example
	/// {"a":[1,"x"]} becomes a dictionary whose "a" is a list of 1 and "x".
	/// </summary>
	private static object ToPlain(JsonData d)
	{
		if (d == null) return null;
		if (d.IsObject) {
			Dictionary<string, object> o = new Dictionary<string, object>();
			foreach (string key in d.Keys) o[key] = ToPlain(d[key]);
			return o;
		}
		if (d.IsArray) {
			List<object> l = new List<object>();
			foreach (JsonData e in d) l.Add(ToPlain(e));
			return l;
		}
		if (d.IsString) return (string)d;
		if (d.IsBoolean) return (bool)d;
		if (d.IsDouble) return (double)d;
		if (d.IsLong) return (long)d;
		return (int)d;
	}
}
