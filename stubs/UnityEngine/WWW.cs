// Stand-in for Unity's WWW: a real HTTP GET (HttpClient) that a coroutine can yield on.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient s_Client = new HttpClient();
		readonly Task<string> m_Task;
		public readonly string url;

		public WWW(string url)
		{
			this.url = url;
			m_Task = s_Client.GetStringAsync(url);
		}

		public bool isDone { get { return m_Task.IsCompleted; } }
		public string error
		{
			get
			{
				if (!m_Task.IsCompleted || m_Task.Status == TaskStatus.RanToCompletion) return null;
				Exception e = m_Task.Exception == null ? null : m_Task.Exception.GetBaseException();
				return e == null ? "canceled" : e.Message;
			}
		}
		public string text { get { return m_Task.Status == TaskStatus.RanToCompletion ? m_Task.Result : ""; } }

		internal void Wait(int milliseconds)
		{
			try { m_Task.Wait(milliseconds); } catch (AggregateException) { }
		}
	}
}
