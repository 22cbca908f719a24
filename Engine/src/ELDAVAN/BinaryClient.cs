/*
 * Wraps one connected server-side pipe. A background thread, started in the constructor, reads
 * messages through StreamHelpers and raises MessageReceived for each one. When a read returns null
 * it raises ClientDisconnected once and stops. Send takes a lock on the instance, so writes from
 * concurrent callers do not interleave.
 */
using System;
using System.IO.Pipes;
using System.Diagnostics;
using System.Threading;


namespace ELDAVAN
{
	internal class BinaryClient
	{
		/// <summary>
		/// A new Guid is made for each instance and fixed at construction, so callers can tell one
		/// wrapper from another.
		/// </summary>
		public readonly Guid Id;

		#region IO
		private NamedPipeServerStream pipe
		{
			get;
			set;
		}

		private Thread listeningThread
		{
			get;
			set;
		}
		#endregion


		#region Events
		/// <summary>
		/// These events have no access modifier, so they are private and the constructor's
		/// delegates are their only subscribers. Handlers run on the listening thread, so a slow
		/// handler delays the next read.
		/// </summary>
		event EventHandler<byte[]> MessageReceived;
		event EventHandler ClientDisconnected;
		#endregion
        
		public BinaryClient(NamedPipeServerStream pipe, EventHandler<byte[]> messageReceivedDelegate, EventHandler disconnectedDelegate)
		{
			Id = Guid.NewGuid();

			this.pipe = pipe;
			this.MessageReceived += messageReceivedDelegate;
			this.ClientDisconnected += disconnectedDelegate;

			this.listeningThread = new Thread(this.listeningThreadFunc);
			this.listeningThread.IsBackground = true;
			this.listeningThread.Start();
		}

		public void Send(byte[] bytes)
		{
			try
			{
				lock (this)
				{
					StreamHelpers.SendMessage(this.pipe, bytes);
				}
			}
			catch (Exception e)
			{
				// The failure is logged and swallowed, so the caller gets no sign that the send
				// failed.
				Console.WriteLine("An Error occurred while sending a message to a client: " + e.Message);
				Trace.WriteLine("An Error occurred while sending a message to a client: " + Environment.NewLine + " " + e.ToString());
			}
		}

		private void listeningThreadFunc()
		{
			while (true)
			{
				var bytes = StreamHelpers.ReadMessage(this.pipe);
				if (bytes == null)
				{
					if (this.ClientDisconnected != null) { this.ClientDisconnected(this, null); }
					return;
				}
				if (bytes.Length == 0)
				{
					Thread.Sleep(2);
					continue;
				}
				if (this.MessageReceived != null) { this.MessageReceived(this, bytes); }
			}
		}
	}
}
