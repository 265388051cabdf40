// Part of the stand-in for the Unity engine: WWW, a real HTTP GET started when it is constructed.
// It completes in real time on a background task; a coroutine yielding it waits until isDone, and
// Host.WaitForRequests blocks until the requests under way have finished.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

		internal static readonly List<Task> pending = new List<Task>();

		readonly string address;
		volatile bool done;
		byte[] data;
		string errorMessage;

		public WWW(string url)
		{
			address = url;
			Task task = Fetch();
			lock (pending)
			{
				pending.Add(task);
			}
		}

		async Task Fetch()
		{
			try
			{
				using (HttpResponseMessage response = await client.GetAsync(address).ConfigureAwait(false))
				{
					data = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					if (!response.IsSuccessStatusCode)
					{
						errorMessage = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
			}
			catch (Exception e)
			{
				errorMessage = e.Message;
			}
			finally
			{
				done = true;
			}
		}

		public bool isDone
		{
			get { return done; }
		}

		/// <summary>Null on success; a message on failure or a non-2xx status.</summary>
		public string error
		{
			get { return done ? errorMessage : null; }
		}

		byte[] bytes
		{
			get { return done && data != null ? data : new byte[0]; }
		}

		public string text
		{
			get { return Encoding.UTF8.GetString(bytes); }
		}

		/// <summary>A placeholder texture, sized from the PNG header when the data is a PNG.</summary>
		public Texture2D texture
		{
			get
			{
				byte[] b = bytes;
				int w = 0;
				int h = 0;
				if (b.Length >= 24 && b[0] == 0x89 && b[1] == (byte)'P' && b[2] == (byte)'N' && b[3] == (byte)'G')
				{
					w = (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19];
					h = (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23];
				}
				Texture2D t = new Texture2D(w, h);
				t.name = address;
				return t;
			}
		}

		internal static void WaitAll(int timeoutMilliseconds)
		{
			Task[] tasks;
			lock (pending)
			{
				tasks = pending.ToArray();
			}
			Task.WaitAll(tasks, timeoutMilliseconds);
			lock (pending)
			{
				pending.RemoveAll(t => t.IsCompleted);
			}
		}
	}
}
