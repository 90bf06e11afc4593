// Stand-in for NDde.DdeServer: a DDE server under a service name; without Windows DDE, Request() plays the client.
using System;

namespace NDde
{
	/// <summary>
	/// A DDE server registered under a service name. Clients connect to a topic and request items.
	/// </summary>
	public abstract class DdeServer : IDisposable
	{
		private readonly string m_service;
		private readonly DdeContext m_context;
		private bool m_registered;
		private bool m_disposed;

		/// <summary>
		/// Initializes a new instance of the <see cref="DdeServer" /> class.
		/// </summary>
		protected DdeServer( string service, DdeContext context )
		{
			if (service == null) throw new ArgumentNullException( "service" );
			m_service = service;
			m_context = context ?? new DdeContext();
		}

		/// <summary>The service name.</summary>
		public string Service { get { return m_service; } }

		/// <summary>The context the server runs in.</summary>
		public DdeContext Context { get { return m_context; } }

		/// <summary><c>true</c> while the service name is registered.</summary>
		public bool IsRegistered { get { return m_registered; } }

		/// <summary>
		/// Registers the service name so clients can connect.
		/// </summary>
		public void Register()
		{
			if (m_disposed) throw new ObjectDisposedException( GetType().Name );
			if (m_registered) throw new InvalidOperationException( "The service " + m_service + " is already registered." );
			m_registered = true;
		}

		/// <summary>
		/// Unregisters the service name.
		/// </summary>
		public void Unregister()
		{
			m_registered = false;
		}

		/// <summary>
		/// Unregisters the service and releases the server.
		/// </summary>
		public void Dispose()
		{
			Dispose( true );
			GC.SuppressFinalize( this );
		}

		/// <summary>
		/// Releases the server.
		/// </summary>
		protected virtual void Dispose( bool disposing )
		{
			if (m_disposed) return;
			Unregister();
			m_disposed = true;
		}

		/// <summary>
		/// A client request for <paramref name="item" /> on <paramref name="topic" />, as Windows DDE
		/// would deliver it: the connect is offered to <see cref="OnBeforeConnect" />, then the item to
		/// <see cref="OnRequest" />.
		/// </summary>
		public RequestResult Request( string topic, string item, int format )
		{
			if (!m_registered) throw new InvalidOperationException( "The service " + m_service + " is not registered." );
			if (!OnBeforeConnect( topic )) return RequestResult.NotProcessed;
			return OnRequest( new Conversation( m_service, topic ), item, format );
		}

		/// <summary>
		/// Called when a client connects to <paramref name="topic" />; returning <c>false</c> refuses it.
		/// </summary>
		protected virtual bool OnBeforeConnect( string topic ) { return true; }

		/// <summary>
		/// Called when a client requests an item.
		/// </summary>
		protected virtual RequestResult OnRequest( Conversation conversation, string item, int format )
		{
			return RequestResult.NotProcessed;
		}

		/// <summary>
		/// A client conversation on one topic.
		/// </summary>
		public sealed class Conversation
		{
			private readonly string m_service;
			private readonly string m_topic;

			internal Conversation( string service, string topic )
			{
				m_service = service;
				m_topic = topic;
			}

			/// <summary>The service name.</summary>
			public string Service { get { return m_service; } }

			/// <summary>The topic name.</summary>
			public string Topic { get { return m_topic; } }
		}

		/// <summary>
		/// The answer to a request: the data, or not processed.
		/// </summary>
		public struct RequestResult
		{
			/// <summary>The request was not processed.</summary>
			public static readonly RequestResult NotProcessed = new RequestResult();

			private readonly byte[] m_data;

			/// <summary>
			/// Initializes a new instance of the <see cref="RequestResult" /> struct with the data sent back.
			/// </summary>
			public RequestResult( byte[] data )
			{
				if (data == null) throw new ArgumentNullException( "data" );
				m_data = data;
			}

			/// <summary>The data sent back; <c>null</c> when not processed.</summary>
			public byte[] Data { get { return m_data; } }

			/// <summary><c>true</c> when the request was processed.</summary>
			public bool IsProcessed { get { return m_data != null; } }
		}
	}
}
