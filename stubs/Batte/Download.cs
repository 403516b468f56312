// Stand-in for Batte.CodeProject.Download (an outside downloader library the updater uses): real HTTP
// downloads through WebRequest (so through http_proxy), with progress events, stopped by a cancel event.
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace Batte.CodeProject.Download
{
	public delegate void DownloadProgressHandler(object sender, DownloadEventArgs e);

	public class DownloadEventArgs : EventArgs
	{
		private int ii_percentDone;
		private string is_downloadState;

		public DownloadEventArgs(int ai_percentDone, string as_downloadState)
		{
			ii_percentDone = ai_percentDone;
			is_downloadState = as_downloadState;
		}

		// 진행률 (0 - 100)
		public int PercentDone { get { return ii_percentDone; } }

		// 상태 글 (FileChanged 에서는 파일 이름)
		public string DownloadState { get { return is_downloadState; } }
	}

	// 파일 하나를 폴더로 내려받습니다.
	public class FileDownloader : IDisposable
	{
		public event DownloadProgressHandler ProgressChanged;
		public event DownloadProgressHandler StateChanged;

		// 받은 파일이 끝까지 받아졌으면 true, 취소되었으면 false
		public bool Download(string as_url, string as_destinationFolder, WaitHandle aw_cancel)
		{
			string ls_file = Path.Combine(as_destinationFolder, Path.GetFileName(new Uri(as_url).LocalPath));
			bool lb_done = false;

			OnState("Connecting");
			using(WebResponse response = WebRequest.Create(as_url).GetResponse())
			using(Stream input = response.GetResponseStream())
			using(FileStream output = new FileStream(ls_file, FileMode.Create, FileAccess.Write))
			{
				long ll_total = response.ContentLength, ll_read = 0;
				int li_count, li_percent = -1;
				byte[] buffer = new byte[8192];

				OnState("Downloading");
				while(true)
				{
					if(aw_cancel != null && aw_cancel.WaitOne(0, false))
						break;
					li_count = input.Read(buffer, 0, buffer.Length);
					if(li_count <= 0)
					{
						lb_done = true;
						break;
					}
					output.Write(buffer, 0, li_count);
					ll_read += li_count;
					if(ll_total > 0 && ll_read < ll_total && (int)(ll_read * 100 / ll_total) != li_percent)
					{
						li_percent = (int)(ll_read * 100 / ll_total);
						OnProgress(li_percent);
					}
				}
			}
			if(!lb_done)
			{
				File.Delete(ls_file);
				OnState("Cancelled");
				return false;
			}
			// 파일을 닫은 뒤에 100 % 를 알립니다.
			OnProgress(100);
			OnState("Completed");
			return true;
		}

		protected virtual void OnProgress(int ai_percent)
		{
			if(ProgressChanged != null)
				ProgressChanged(this, new DownloadEventArgs(ai_percent, "Downloading"));
		}

		protected void OnState(string as_state)
		{
			if(StateChanged != null)
				StateChanged(this, new DownloadEventArgs(0, as_state));
		}

		public void Dispose()
		{
		}
	}

	// 여러 파일을 차례로 한 폴더에 내려받습니다.
	public class BatchDownloader : IDisposable
	{
		public event DownloadProgressHandler CurrentProgressChanged;
		public event DownloadProgressHandler TotalProgressChanged;
		public event DownloadProgressHandler FileChanged;
		public event DownloadProgressHandler StateChanged;

		public void Download(string[] as_urls, string as_destinationFolder, WaitHandle aw_cancel)
		{
			int li_count = as_urls.Length;

			for(int i = 0; i < li_count; i++)
			{
				int li_index = i;
				Raise(FileChanged, 0, Path.GetFileName(new Uri(as_urls[i]).LocalPath));

				using(FileDownloader dl = new FileDownloader())
				{
					dl.ProgressChanged += delegate(object sender, DownloadEventArgs e)
					{
						Raise(CurrentProgressChanged, e.PercentDone, e.DownloadState);
						Raise(TotalProgressChanged, (li_index * 100 + e.PercentDone) / li_count, e.DownloadState);
					};
					dl.StateChanged += delegate(object sender, DownloadEventArgs e)
					{
						Raise(StateChanged, e.PercentDone, e.DownloadState);
					};
					if(!dl.Download(as_urls[i], as_destinationFolder, aw_cancel))
						return;
				}
			}
			if(li_count == 0)
				Raise(TotalProgressChanged, 100, "Completed");
		}

		private void Raise(DownloadProgressHandler handler, int ai_percent, string as_state)
		{
			if(handler != null)
				handler(this, new DownloadEventArgs(ai_percent, as_state));
		}

		public void Dispose()
		{
		}
	}
}
