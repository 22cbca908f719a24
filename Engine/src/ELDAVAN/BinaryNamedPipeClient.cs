/*
 * Acts as the client end of a message-mode pipe on the local machine. Connect opens the stream and
 * then starts a background thread that reads messages through StreamHelpers. Each MessageReceived
 * call, and the final Disconnected call, is passed to InvokeOnNewThread from ThreadAware.
 * SendMessage serializes writes with lock(this) and swallows failures after logging them.
 */
using System;
using System.Diagnostics;
using System.IO.Pipes;
using System.Threading;

namespace ELDAVAN
{
	internal class BinaryNamedPipeClient : ThreadAware
	{
		public string Name
		{
			get;
			private set;
		}

		public event EventHandler<byte[]> MessageReceived;

		public event EventHandler Disconnected;

		private readonly NamedPipeClientStream _pipe;

		public BinaryNamedPipeClient(string name)
		{
			this.Name = name;
			this._pipe = this.getPipe();
		}

		public void Connect()
		{
			this._pipe.Connect();
			InitListenThread();
		}

		/// <summary>
		/// The timeout is in milliseconds. A TimeoutException goes back to the caller, and the
		/// listening thread is not started.
		/// </summary>
		public void Connect(int timeout)
		{
			this._pipe.Connect(timeout);
			InitListenThread();
		}

		public void SendMessage(byte[] bytes)
		{
			try
			{
				lock (this)
				{
					StreamHelpers.SendMessage(this._pipe, bytes);
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine("An error occurred while trying to send a message: " + ex.Message);
				Trace.WriteLine(ex.ToString());
			}
		}

		private Thread _listenThread;
		private void InitListenThread()
		{
			// A pipe's read mode can only be changed once it is connected, which is why this runs
			// after Connect rather than in getPipe.
			this._pipe.ReadMode = PipeTransmissionMode.Message;
			this._listenThread = new Thread(this.listeningThreadFunc);
			this._listenThread.IsBackground = true;
			this._listenThread.Start();
		}

		private void listeningThreadFunc()
		{
			while (true)
			{
				var bytes = StreamHelpers.ReadMessage(this._pipe);

				if (bytes == null)
				{
					InvokeOnNewThread(() =>
					{
						var handler = this.Disconnected;
						if (handler != null) { handler(this, null); }
					});
					return;
				}
				if (bytes.Length == 0)
				{
					Thread.Sleep(2);
					continue;
				}
				// bytes is declared inside the loop, so each queued handler call keeps its own
				// message.
				InvokeOnNewThread(() =>
				{
					var handler = this.MessageReceived;
					if (handler != null) { handler(this, bytes); }
				});
			}
		}

		private NamedPipeClientStream getPipe()
		{
			return new NamedPipeClientStream(".", this.Name, PipeDirection.InOut, PipeOptions.Asynchronous);
		}
	}
}
