/*
 * Runs a small HTTP server on a background thread that serves files from a "Web" folder next to
 * the running assembly. The constructor starts the listen thread. That thread accepts requests one
 * at a time and hands each to ListenerCallback, which maps the URL to a file and dispatches on its
 * extension. Static files are sent as raw bytes, while ".asp" and ".dat" requests are rendered by
 * page generators resolved from the Windsor kernel. Dispose aborts the listen thread, which makes
 * the loop close the listener and exit.
 */
using System;
using System.Collections;
using System.Threading;
using System.Net;
using System.Text;
using System.Diagnostics;
using System.IO;

using Castle.Windsor;
using Castle.MicroKernel;
using log4net;
using System.Reflection;



namespace EVTADOR.VIRTUi.Net.HttpServer
{
	public class HttpServer : IHttpServer
	{
		private bool	 			m_disposed = false;
		private Thread				m_listenerThread;
		/// <summary>
		/// Container used on every dynamic request to resolve a fresh page generator by component
		/// name.
		/// </summary>
		private readonly IKernel	m_kernel;
		private readonly int 		m_portNumber;
		#region Logger 
		private static readonly ILog m_logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		#endregion

		#region Methods

		public HttpServer(IKernel kernel, int portNumber)
		{	
			if (m_logger.IsInfoEnabled){m_logger.Info("Entering HttpServer");}
			try
			{	
				m_kernel = kernel;
				m_portNumber = portNumber;
				//
				//  Verify web server is supported on this system.
				//
				if(!HttpListener.IsSupported)
				{
					m_logger.Error("Windows XP SP2, Windows Server 2003 or newer is required to use the web server.");
					// The object is still constructed but has no thread, so later Dispose calls
					// find a null thread and only set the disposed flag.
					return;
				}
				//
				//  Start the thread that will service web client requests.
				//
				m_listenerThread = new Thread( new ThreadStart(Listen) );
				m_listenerThread.Name = "Web Server Listen Thread";
				// As a background thread it will not keep the process alive on its own.
				m_listenerThread.IsBackground = true;
				m_listenerThread.Start();
			}
			finally
			{
				if (m_logger.IsInfoEnabled){m_logger.Info("Exiting HttpServer");}
			}
		}



		protected virtual void Dispose(bool disposing)
		{
			if (m_logger.IsInfoEnabled){m_logger.Info("Entering Dispose");}
			
			try
			{
				//
				//	Check flag to allow calling dispose more than once
				//
				if(!m_disposed)
				{
					// Only an explicit Dispose touches the thread; the finalizer path (disposing
					// false) just marks the object as disposed.
					if(disposing)
					{
						//
						//  Gracefully shutdown listener thread
						//
						if( (m_listenerThread != null) &&
							(m_listenerThread.IsAlive) )
						{
							// The abort surfaces as a ThreadAbortException inside the Listen loop,
							// whose handler resets it and closes the listener; Join then waits up
							// to two seconds for that to finish.
							m_listenerThread.Abort();
							m_listenerThread.Join(TimeSpan.FromSeconds(2));
						}
						//
						//  Don't worry about calling dispose on finalization since it's already been called
						//
						GC.SuppressFinalize(this);
					}
					//
					//	set flag so we don't call dispose on finalization
					//
					m_disposed = true;
				}
				
			}
			finally
			{
				if (m_logger.IsInfoEnabled){m_logger.Info("Exiting Dispose");}
			}
		}

		
		/// <summary>
		/// Destructor for the class
		/// </summary>
		~HttpServer()
		{
			//
			// Dispose should have been called before the object
			// is reclaimed by the garbage collector, however if for some reason
			// it wasnt, then we will call it, but indicate in the parameter
			// that the execution is from the finalizer rather than the
			// user so that it wont callback to try to release any resources
			// that have already been released
			//
			Dispose(false);
		}



		/// <summary>
		/// Method run in listen thread to service web client requests.
		/// </summary>
		private void Listen()
		{
			if (m_logger.IsInfoEnabled){m_logger.Info("Entering Listen");}

			try
			{
				//
				//  Start listening for requests.
				//
				HttpListener listener = new HttpListener();

				listener.Prefixes.Add( string.Format("http://+:{0}/", m_portNumber) );
			
				listener.Start();
				while (true)
				{
					try
					{

						// Blocks until a client connects, then loops to post the next
						// BeginGetContext, so the callback for one request can run while the next
						// accept is pending.
						listener.BeginGetContext(new AsyncCallback(ListenerCallback), listener).AsyncWaitHandle.WaitOne();
					}
					catch (ThreadAbortException)
					{
						Console.WriteLine("Thread abort in web server listener thread.");
						// Cancels the automatic rethrow of the abort so the loop can break and
						// reach listener.Close.
						Thread.ResetAbort();
						break;
					}
				}
				//
				//  Close if we break out with ThreadAbortException above.
				//
				listener.Close();
				return;
			}
			catch (Exception)
			{
				// Any other failure, such as Start failing on the port, ends the thread silently
				// with no listener running.
				return;
			}
			finally
			{
				if (m_logger.IsInfoEnabled){m_logger.Info("Exiting Listen");}
			}
		}
		
		
		private void ProcessDynamicRequest(	System.Net.HttpListenerRequest request, 
                                            System.Net.HttpListenerResponse response,
											string localFile,
											string outputMimeType
											)
		{
			if (m_logger.IsInfoEnabled){m_logger.Info("Entering ProcessDynamicRequest");}
			
			try 
			{	
				// The template is read with the system default code page, but the generated page
				// is sent as UTF-8.
				string fileContents = File.ReadAllText(localFile, Encoding.Default);
				IDictionary arguments = new Hashtable();
				arguments.Add( "request", request );
				arguments.Add( "fileContents", fileContents );
				IPageGenerator pageGeneratorInstance = 
					(IPageGenerator) m_kernel.Resolve("PageGenerator", typeof(IPageGenerator), arguments);
				string responseString = pageGeneratorInstance.Process();
				byte[] buffer = System.Text.Encoding.UTF8.GetBytes( responseString );
				response.ContentType = outputMimeType; 
				// The length is the UTF-8 byte count rather than the character count, so "é"
				// counts as 2.
				response.ContentLength64 = buffer.Length;
				System.IO.Stream output = response.OutputStream;
				output.Write( buffer, 0, buffer.Length );
				// Closing the output stream completes the response sent to the client.
				output.Close();
			}
			catch(Exception e)
			{
				m_logger.Error(e);
				throw;
			}
			finally
			{
				if (m_logger.IsInfoEnabled){m_logger.Info("Exiting ProcessDynamicRequest");}
			}
		}


		
		/// <summary>
		/// Serves generated data without reading any file; only the request is passed to the
		/// "ScaleDataPageGenerator" component.
		/// </summary>
		private void ProcessScaleDataRequest( System.Net.HttpListenerRequest request, System.Net.HttpListenerResponse response, string outputMimeType )
		{
			try 
			{	
				IDictionary arguments = new Hashtable();
				arguments.Add( "request", request );
				IPageGenerator pageGeneratorInstance = 
					(IPageGenerator) m_kernel.Resolve("ScaleDataPageGenerator", typeof(IPageGenerator), arguments);
				string responseString = pageGeneratorInstance.Process();
				byte[] buffer = System.Text.Encoding.UTF8.GetBytes( responseString );
				response.ContentType = outputMimeType; 
				response.ContentLength64 = buffer.Length;
				System.IO.Stream output = response.OutputStream;
				output.Write( buffer, 0, buffer.Length );
				output.Close();
			}
			catch(Exception e)
			{
				m_logger.Error(e);
				throw;
			}
		}

		
		private void ProcessStaticRequest(	System.Net.HttpListenerRequest request, 
											System.Net.HttpListenerResponse response,
											string localFile,
											string outputMimeType
											)
		{
			if (m_logger.IsInfoEnabled){m_logger.Info("Entering ProcessStaticRequest");}
			
			try 
			{	
				//
				//  Send back the file contents in binary, so we can transfer images and etc.
				//
				FileInfo fileInfo = new FileInfo(localFile);
				long fileSize = fileInfo.Length;
				using (FileStream fileStream = new FileStream(localFile, FileMode.Open, FileAccess.Read))
				{
					using (BinaryReader binaryReader = new BinaryReader(fileStream))
					{
						// The whole file is read into one buffer, its size taken from FileInfo and
						// cast to int.
						byte[] buffer = binaryReader.ReadBytes((int)fileSize);
						response.ContentType = outputMimeType; 
						response.ContentLength64 = buffer.Length;
						System.IO.Stream output = response.OutputStream;
						output.Write( buffer, 0, buffer.Length );
						output.Close();
					}
				}
			}
			catch(Exception e)
			{
				m_logger.Error(e);
				// Errors are logged and rethrown so ListenerCallback can answer with a 500.
				throw;
			}
			finally
			{
				if (m_logger.IsInfoEnabled){m_logger.Info("Exiting ProcessStaticRequest");}
			}
		}

		#endregion

		#region IHttpServer Members
		/// <summary>
		/// Public entry point for the dispose pattern; the flag in Dispose(bool) makes repeated
		/// calls harmless.
		/// </summary>
		public void Dispose()
		{
			if (m_logger.IsInfoEnabled){m_logger.Info("Entering Dispose");}
			try
			{
				Dispose(true);
			}
			finally
			{
				if (m_logger.IsInfoEnabled){m_logger.Info("Exiting Dispose");}
			}
		}
		#endregion


		#region httpServer callback method 
		/// <summary>
		/// Runs once per accepted connection, triggered by the BeginGetContext call in Listen.
		/// </summary>
		public void ListenerCallback(IAsyncResult result)
		{
			if (m_logger.IsInfoEnabled){m_logger.Info("Entering ListenerCallback");}
			
			try 
			{	
				HttpListener listener = (HttpListener) result.AsyncState;
				//
				// Call EndGetContext to complete the asynchronous operation.
				//
				HttpListenerContext context = listener.EndGetContext(result);
				HttpListenerRequest request = context.Request;
				//
				//  Full test open at http://localhost:8080/Default%20test%20page/
				//
				HttpListenerResponse response = context.Response;
				string localPathString = request.Url.LocalPath;
				//
				//  Strip leading / off if passed in (i.e. http://localhost:8080/index.htm
				//
				if (localPathString.StartsWith("/"))
				{
					// "/index.htm" becomes "index.htm" so Path.Combine treats it as relative to
					// the web root.
					localPathString = localPathString.Substring(1);
				}
				//
				//  Return home page if no file passed in
				//
				if (String.Compare(localPathString, "", false) == 0)
				{
					// A bare "/" strips down to an empty string and is served as the home page.
					localPathString = "index.htm";
				}
				string webRoot = Path.GetFullPath( Path.Combine( System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "Web") );
				string localFile = Path.Combine( webRoot, localPathString );
				bool insideWebRoot;
				try
				{
					// GetFullPath resolves ".." segments before the containment check, so
					// "a/../../x" is judged by where it really lands.
					localFile = Path.GetFullPath( localFile );
					insideWebRoot = IsUnderFolder( webRoot, localFile );
				}
				catch (Exception)
				{
					// A path that cannot be normalized is treated as outside the root and gets a
					// 404.
					insideWebRoot = false;
				}
				string extString = Path.GetExtension( localFile );
				// ".dat" requests skip both the existence and the containment check, because their
				// handler reads no file.
				if ( ( insideWebRoot && File.Exists( localFile ) ) || ( extString == ".dat") )
				{
					try 
					{
						// Extensions are compared exactly as written, so ".JPG" falls through to
						// the default text/html branch.
						switch ( extString )
						{
							case ".dat":
								ProcessScaleDataRequest( request, response, "text/plain" );
								break;
							case ".asp":
								ProcessDynamicRequest( request, response, localFile, "text/html" );
								break;
							case ".css":
								ProcessStaticRequest( request, response, localFile, "text/css" );
								break;
							case ".txt":
								ProcessStaticRequest( request, response, localFile, "text/plain" );
								break;
							case ".js":
								ProcessStaticRequest( request, response, localFile, "text/javascript" );
								break;
							case ".jpg":
								ProcessStaticRequest( request, response, localFile, "image/jpeg" );
								break;
							case ".jpeg":
								ProcessStaticRequest( request, response, localFile, "image/jpeg" );
								break;
							case ".png":
								ProcessStaticRequest( request, response, localFile, "image/png" );
								break;
							case ".gif":
								ProcessStaticRequest( request, response, localFile, "image/gif" );
								break;
							default:	// *.htm et all.
								ProcessStaticRequest( request, response, localFile, "text/html" );
								break;
						}
					}
					catch (Exception e)
					{
						m_logger.Error(e);
						// Reached when a handler rethrows; the client gets a 500 instead of a
						// dropped connection.
						response.StatusCode = 500;
						response.StatusDescription = "Internal Server Error";
						response.Close();
					}
				}
				else
				{
					response.StatusCode = 404;
					response.StatusDescription = "File Not Found";
					response.Close();
				}
				
			}
			catch(HttpListenerException)
			{
				// Any HttpListenerException ends the callback without setting a status on the
				// response.
				return;
			}
			finally
			{
				if (m_logger.IsInfoEnabled){m_logger.Info("Exiting ListenerCallback");}
			}
		}

		private static bool IsUnderFolder(string folder, string path)
		{
			// Appending a separator stops sibling folders from matching: with root "C:\app\Web\",
			// the path "C:\app\WebOld\a.htm" fails while "C:\app\Web\a.htm" passes, and case is
			// ignored.
			string root = folder.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
			return path.StartsWith(root, StringComparison.OrdinalIgnoreCase);
		}
		#endregion
	}
}
