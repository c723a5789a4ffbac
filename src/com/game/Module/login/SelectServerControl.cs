/*
 * Fetches the servers the account has already logged into and passes them to SelectServerMode.
 * RequestLoginedServerList skips the request when the mode already has that info or when LoginMode
 * has no URL. Otherwise it shows a waiting view while LoginControl.RequestCommonAuth runs and
 * closes the view when the reply arrives.
 */
using System.Collections.Generic ;
using UnityEngine ;
using LitJson ;
using com.game.module.test ;
using com.game.module.login ;
using com.game.Public.Message ;
using Com.Game.Module.Waiting ;

namespace com.game.module.login
{
	public class SelectServerControl : BaseControl<SelectServerControl>
	{
		public void RequestLoginedServerList()
		{
			if(Singleton<SelectServerMode>.Instance.GetLoginServerInfo)
			{
				Singleton<SelectServerMode>.Instance.DoUpdateLoginServerList();
				return;
			}
			string url = Singleton<LoginMode>.Instance.LoginedServerListUrl;
			
			if(url == string.Empty)
			{
				Singleton<SelectServerMode>.Instance.DoUpdateLoginServerList();
				return ;
			}
			
			Singleton<WaitingView>.Instance.OpenView(true) ;
			
			CoroutineManager.StartCoroutine(LoginControl.RequestCommonAuth(url , (string result) => {
				Singleton<WaitingView>.Instance.CloseView() ;
				
				// An empty reply counts as a failure: a message is shown, and the mode is still
				// told to update its list.
				if(result == string.Empty)
				{
					MessageManager.Show(LanguageManager.GetWord("SelectServerView_400") , MessageManager.ShowType.NORMAL) ;
					
					Singleton<SelectServerMode>.Instance.DoUpdateLoginServerList() ;
				}
				else
				{
					
					JsonData j = JsonMapper.ToObject(result) ;
					
					// A result of 0 means success, and data is converted into ServerRoleInfo
					// entries. Any other result stores null, and a reply that is not a JSON object
					// changes nothing.
					if(j.IsObject)
					{
						int _result = (int)j["result"] ;
						
						if(_result == 0)
						{
							JsonData serverList = j["data"] ;
							
							List<SelectServerMode.ServerRoleInfo> _list = JsonMapper.ToObject<List<SelectServerMode.ServerRoleInfo>>((new JsonReader(serverList.ToJson()))) ;
							
							Singleton<SelectServerMode>.Instance.SetLoginServers(_list) ;
						}
						else
						{
							Singleton<SelectServerMode>.Instance.SetLoginServers(null) ;
						}
					}
				}
			}) , true);
		}
	}
}
