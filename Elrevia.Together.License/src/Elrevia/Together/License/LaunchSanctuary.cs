/*
 * Licenses a plugin by running one of two license clients: a Java child process that talks over
 * loopback UDP, or a native library loaded into this process. launchLicense chooses the client and
 * then follows one of two paths. For Java, it starts the process and suspends the calling thread
 * until a reading thread resumes it on a licensed message, or the timer thread or a cancel resumes
 * it on failure. For the library, it calls the library directly and works through expiry dialogs
 * in place. A reading thread parses incoming datagrams, a timer thread sends keep-alives and
 * counts silent steps, and closeAll tears down the sockets, the child process and the threads.
 * Settings are read lazily from a config file, and once a SKU code is known, feature queries map
 * it to values from a static table.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Text;
using System.Net.Sockets;
using System.Net;
using System.Threading;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using System.Diagnostics;

namespace Elrevia.Together.License {
	public class LaunchSanctuary {
		//**************************************************************
		public const string CODE = "$$12345$";
		//$LICENS$ - license new session
		public const string LICENSED_MESSAGE = "$LICENS$";
		//$TIMER$$ - periodic messages
		public const string TIMER_MESSAGE = "$TIMER$$";

		//$$INFO$$ - show messages in the output pane
		public const string INFO_MESSAGE = "$$INFO$$";

		//$ERROR$$ - show messages in the output pane
		public const string ERROR_MESSAGE = "$ERROR$$";

		//$STOP$$$ - license expired (disable license)
		public const string STOP_MESSAGE = "$STOP$$$";
		/// <summary>
		/// Incoming type code that makes the reading thread mark a dialog as active and close the
		/// waiting pane.
		/// </summary>
		public const string DIALOG_MESSAGE = "$DIALOG$";
		/// <summary>
		/// Incoming type code whose payload is parsed like an init string; its message part goes to
		/// the output pane even when info messages are switched off.
		/// </summary>
		public const string LIC_INFO_MESSAGE = "$LICINF$";

		/// <summary>
		/// Prefix of every outgoing datagram built by sendData. Incoming datagrams instead start
		/// with CODE followed by an eight-character type code.
		/// </summary>
		public const string CONTROLCODE = "$$21354$";
		/// <summary>
		/// Message types sent to the Java client on request; the library client is driven by direct
		/// calls instead.
		/// </summary>
		public const string CHECKIN_MESSAGE = "$$CHKIN$";
		public const string CHECKFUL_MESSAGE = "$$CHKFL$";
		public const string CHECKOUT_MESSAGE = "$$CHKOU$";
		/// <summary>
		/// Limit in bytes for one received datagram and in characters for one sent message; longer
		/// outgoing text is cut to this length.
		/// </summary>
		public const int MAX_LENGTH = 1024;
		/// <summary>
		/// openPort tries NUM_PORTS consecutive ports from here, so 32000 through 32099 on the
		/// loopback address.
		/// </summary>
		public const int INITIAL_PORT = 32000;
		public const int NUM_PORTS= 100;
		/// <summary>
		/// Timer interval. With MAX_NOCONNECT_STEPS at 4, the timer gives up after the fifth step
		/// with no datagram received, roughly 50 seconds.
		/// </summary>
		public const int TIMER_STEP = 10000;//miliseconds
		public const int MAX_NOCONNECT_STEPS = 4;
		//**************************************************************
		private static bool _debug = false;
		/// <summary>
		/// Most flags in this group are switched by matching lines in server.config; see
		/// reInitializeParameters.
		/// </summary>
		private static bool _debug1 = false;
		private static bool _debug2 = false;
		private static bool _debug_nodelphi = false;
		private static bool _debug_featuretable = false;
		private static bool _debug_featuretable_1 = false;
		private static bool _isLicenseDisabled = false;
		private static bool _isInfoMessages = true;
		/// <summary>
		/// Set by the DEBUG argument or the config file. It makes the Java client run with a
		/// visible console and the DEBUG INFO arguments, passes the UI flag to the library, and
		/// sends printDebug text to the output pane.
		/// </summary>
		private static bool _isLicServerSeparejted = false;
		private static bool _isClientSeparated = false;

		/// <summary>
		/// Command line pieces: HEAD runs console java, HEADW runs windowless javaw. The
		/// installation directory is placed before each piece, and the listening port after TAIL.
		/// </summary>
		public const string CMD_TEMPLATE_HEAD =
			"\\jre\\bin\\java\" -cp \"";
		public const string CMD_TEMPLATE_HEADW =
			"\\jre\\bin\\javaw\" -cp \"";
		public const string CMD_TEMPLATE_TAIL =
			"lib\\sanctuary.jar\" license.SanctuaryGate ";

		/// <summary>
		/// Short file names, turned into paths under lib by getFullName, which prefers a
		/// per-language subfolder.
		/// </summary>
		public const string DLLNAME = "Sanctuary.dll";
		public const string JARPATH = "lib\\sanctuary.jar";
		public const string JAVAPATH = "jre\\bin\\javaw.exe";
		public const string LICENSEMANAGERNAME = "LicenseManager.exe";
		public const string WIZARDNAME = "wizard.exe";

		/// <summary>
		/// Path relative to the installation directory; reInitializeParameters reads it line by
		/// line.
		/// </summary>
		private static string server =
			"lib\\server.config";
		
		/// <summary>
		/// Passed as the wizard's first argument.
		/// </summary>
		public const int PRODUCT_ID = 10062;

		/// <summary>
		/// Values of clientCode. UNKNOWN makes launchLicense return 1 without trying to license.
		/// </summary>
		public const int UNKNOWN = 0;
		public const int IS_JAVA = 1;
		public const int IS_DELPHI = 2;

		//Together product code
		public const string FOUNDATION_SKU = "31";
		/// <summary>
		/// SKU codes as strings; they match the first column of the rows in featureList.
		/// GetStringFeature uses the professional code whenever isBelise() is true.
		/// </summary>
		public const string PROFESSIONAL_SKU = "30";

		/// <summary>
		/// Feature values. GetBooleanFeature treats only an exact "true" as on.
		/// </summary>
		public const string TRUE = "true";
		public const string FALSE = "false";
		public const string FOUNDATION_TITLE = "Together Edition for Visual Studio .NET Foundation";
		public const string FULL_TITLE = "Together Edition for Visual Studio .NET Professional";
		public const string FOUNDATION = "foundation";
		public const string PROFESSIONAL = "professional";
		/// <summary>
		/// Feature names, used as keys of featureTable; one featureList group can give the same
		/// value to several names.
		/// </summary>
		public const string PRODUCT_TITLE = "license.title";
		public const string PRODUCT_SKU = "license.sku";
		public const string PRODUCT_DESCRIPTION = "license.description";
		public const string LANGUAGE_CSHARP = "license.csharp";
		public const string OPEN_NONCLASS_DIAGRAM = "license.diagram.noclass";
		public const string DIAGRAM_CLASS = "license.diagram.class";
		public const string DIAGRAM_USECASE = "license.diagram.usecase";
		public const string DIAGRAM_INTERACTION = "license.diagram.intercation";
		public const string DIAGRAM_STATECHART = "license.diagram.statechart";
		public const string DIAGRAM_ACTIVITY = "license.diagram.activity";
		public const string DIAGRAM_DEPLOYMENT = "license.diagram.deployment";
		public const string DIAGRAM_COMPONENT = "license.diagram.component";
		public const string PRINT_DIAGRAM = "license.print.diagram";
		public const string EXPORT_AS_IMAGE_DIAGRAM = "license.export.asimagediagram";
		public const string HYPERLINK = "license.hyperlink";
		public const string XMI_EXPORT = "license.export.xmi";
		public const string XMI_IMPORT = "license.import.xmi";
		public const string GEN_DOC = "license.gendoc";
		public const string PATTERN_APPLY = "license.pattern.apply";
		public const string PATTERN_LIST = "license.pattern.list";
		public const string PATTERN_SAVE = "license.pattern.save";
		public const string PATTERN_MODIFY = "license.pattern.modify";
		public const string QA_AUDIT = "license.qa.audit";
		public const string REFACTORINGS = "license.refactorings";
		public const string SEQUENCE_D_ROUNDTRIP = "license.SequenceDRoundtrip";
		public const string DISABLE_REGISTERING = "license.disable_registering";
		public const string LICENSE_DISABLED = "license.licensing_disabled";
		public const string LICENSE_ENABLED = "license.licensing_enabled";

		/// <summary>
		/// Resolved once during type initialisation. launchLicense tests whether this file exists
		/// to choose the native client.
		/// </summary>
		public static string DLLPATH =
			getFullName(DLLNAME);
		/// <summary>
		/// Localised texts are fetched once during type initialisation from the caller resource
		/// provider.
		/// </summary>
		public static string CANNOT_CONNECT_MSG =
			Elrevia.Together.OpenAPI3.Resources.ResourcesAccess.ResManager.
			CallerResourceProvider().GetString("License.CannotConnect");
		private static string DELPHI_CLIENT_CORRUPTED =
			Elrevia.Together.OpenAPI3.Resources.ResourcesAccess.ResManager.
			CallerResourceProvider().GetString("License.DelphiClientCorrupted");
		private static string LAUNCH_LICENSE_MANAGER =
			Elrevia.Together.OpenAPI3.Resources.ResourcesAccess.ResManager.
			CallerResourceProvider().GetString("License.BtnLaunchWizard");
		private static string EXIT_TOGETHER =
			Elrevia.Together.OpenAPI3.Resources.ResourcesAccess.ResManager.
			CallerResourceProvider().GetString("License.BtnExit");
		private static string OK =
			Elrevia.Together.OpenAPI3.Resources.ResourcesAccess.ResManager.
			CallerResourceProvider().GetString("License.BtnOK");
		private static string REGISTRATION_WARNING =
			Elrevia.Together.OpenAPI3.Resources.ResourcesAccess.ResManager.
			CallerResourceProvider().GetString("License.RegistrationWarning");

		/// <summary>
		/// Texts for the waiting dialog shown while the Java client starts.
		/// </summary>
		public static string WAITING_TEXT =
			Elrevia.Together.OpenAPI3.Resources.ResourcesAccess.ResManager.
			CallerResourceProvider().GetString("License.Wait");
		public static string WAITING_TITLE =
			Elrevia.Together.OpenAPI3.Resources.ResourcesAccess.ResManager.
			CallerResourceProvider().GetString("License.LicenseManager");
		public static string WAITING_BUTTON =
			Elrevia.Together.OpenAPI3.Resources.ResourcesAccess.ResManager.
			CallerResourceProvider().GetString("License.Cancel");

		public static string WALLAWALLA_LICENSE_MANAGEMENT =
			Elrevia.Together.OpenAPI3.Resources.ResourcesAccess.ResManager.
			CallerResourceProvider().GetString("WallaWalla.License.Management");

		public static string MISSING_LICENSE_KEY =
			Elrevia.Together.OpenAPI3.Resources.ResourcesAccess.ResManager.
			CallerResourceProvider().GetString("License.MissingLicenseKey");
		/// <summary>
		/// Shown with launch and exit buttons when a term or trial license needs refreshing.
		/// </summary>
		public static string LICENSE_EXPIRED =
			Elrevia.Together.OpenAPI3.Resources.ResourcesAccess.ResManager.
			CallerResourceProvider().GetString("License.LicenseExpired");

		public static string LICENSE_EXPIRES_TOMORROW =
			Elrevia.Together.OpenAPI3.Resources.ResourcesAccess.ResManager.
			CallerResourceProvider().GetString("License.ExpiresTomorrow");
		/// <summary>
		/// These two texts surround the day count, so five days left gives EXPIRESH + " 5 " +
		/// EXPIRESL.
		/// </summary>
		public static string LICENSE_EXPIRESH =
			Elrevia.Together.OpenAPI3.Resources.ResourcesAccess.ResManager.
			CallerResourceProvider().GetString("License.ExpiresH");
		public static string LICENSE_EXPIRESL =
			Elrevia.Together.OpenAPI3.Resources.ResourcesAccess.ResManager.
			CallerResourceProvider().GetString("License.ExpiresL");

		// Length of the message header
		private static int OurMessageLen = CODE.Length+LICENSED_MESSAGE.Length;

		/// <summary>
		/// When true and the client is Java, launchLicense shows the waiting dialog on its own
		/// thread.
		/// </summary>
		private static bool _isWindowVisible = false;
		/// <summary>
		/// When true, closeMessagePane also interrupts the waiting-dialog thread.
		/// </summary>
		private static bool isModalDialogActive = false;

		/// <summary>
		/// Port bound by openPort, 0 until a bind succeeds. It goes on the Java command line and to
		/// LaunchDelphiLicense.
		/// </summary>
		private static int sanctuaryServerPort = 0;
		//*******   Our listening Socket:
		private static Socket sanctuaryServerSocket = null;

		//*******   Our sending Socket:
		private static int ourControlPort = 0;
		/// <summary>
		/// Created by parseInitString from the port the client announces; until then sendData drops
		/// every message.
		/// </summary>
		private static Socket ourControlSocket = null;
		private static IPEndPoint controlEndPoint = null;

		//*******   Misc: steps of timer
		private static int timerStep = 0;

		/// <summary>
		/// hProcess of the Java child returned by CreateProcess; closeAll terminates the process
		/// and resets this to 0.
		/// </summary>
		private static int processHandle = 0;

		/// <summary>
		/// mainThread is the thread that called launchLicense, suspended while it waits for the
		/// Java client.
		/// </summary>
		private static Thread mainThread = null;
		private static Thread readingThread = null;
		private static Thread timerThread = null;
		private static Thread messageboxThread = null;

		/// <summary>
		/// Timer steps since the last received datagram. readSocket resets it to 0, the timer
		/// increments it, and failure paths set it above the limit.
		/// </summary>
		private static volatile int noConnections = 0;

		/// <summary>
		/// True while mainThread is suspended. Resumers test it again inside lockMainThread, so
		/// only one of them calls Resume.
		/// </summary>
		private static volatile bool isSuspended = false;

		/// <summary>
		/// Set by the SEPARATE argument. launchLicense then starts no Java process and only waits
		/// for a client that is already running.
		/// </summary>
		private static bool _isLicenseManagerSeparated = false;

		/// <summary>
		/// Each string serves as a lock object: lockTerminate serialises closeAll, lockSend
		/// serialises sendData, lockMainThread guards the resume of mainThread.
		/// </summary>
		private static string lockTerminate = "lockTerminate";
		private static string lockSend = "lockSend";
		private static string lockMessageBox = "lockMessageBox";
		private static string lockMessageBoxThread = "lockMessageBoxThread";
		private static string lockMainThread = "lockMainThread";

		/// <summary>
		/// State returned by isLicenseValid. Licensed messages and library checks set it; closeAll,
		/// stop messages and licenseExpired clear it.
		/// </summary>
		private static bool licensed = false;

		/// <summary>
		/// Waiting dialog built by messageboxThreadExecute; other threads close it through
		/// closeMessagePane.
		/// </summary>
		private static Form messagePane = null;
		/// <summary>
		/// Set by a DIALOG message; while set, messageboxThreadExecute returns without opening the
		/// waiting dialog.
		/// </summary>
		private static bool isDialogActive = false;

		public static string ourDllFullPath = null;

		/// <summary>
		/// Value launchLicense returns: 0 when licensed, 1 otherwise. closeAll resets it to 1.
		/// </summary>
		private static int _result = 1;
		/// <summary>
		/// Chosen by a config line, or by launchLicense from which client files exist.
		/// </summary>
		private static int clientCode = UNKNOWN;

		/// <summary>
		/// Module handle from LoadLibrary. 0 means the library is not loaded, and the native path
		/// then shows the corrupted-client message.
		/// </summary>
		private static uint moduleHandle = 0;
		/// <summary>
		/// getFullName sets this when a per-language copy exists. tryLoadingDll then sets
		/// isClientSeparated, which switches readSocket to Encoding.Default.
		/// </summary>
		private static bool __debug = false;
		private static bool isClientSeparated = false;
		/// <summary>
		/// -1 while unknown. Feature lookups return null while it is negative, unless isBelise() is
		/// true.
		/// </summary>
		private static int sanctuarySkuCode = -1;
		/// <summary>
		/// When true, launchLicense returns 0 at once and isBelise() makes every boolean feature
		/// on.
		/// </summary>
		private static bool _isLicenseEnabled = false;
		private static bool _isInitialized = false;
		/// <summary>
		/// openPort sets this on entry and returns early while it is set. closeAll clears it only
		/// after closing a bound socket.
		/// </summary>
		private static bool isTerminated = false;
		/// <summary>
		/// Set on the first tryLoadingDll attempt; after that, tryLoadingDll returns at once.
		/// </summary>
		private static bool justFailedDelphiLicense = false;
		/// <summary>
		/// True while a library call is in progress. Each caller restores it in a finally block.
		/// </summary>
		private static bool __isWizardLaunched = false;
		/// <summary>
		/// True while the body of launchLicense runs; cleared in its finally block.
		/// </summary>
		private static bool whenCheckinout = false;
		/// <summary>
		/// Ticks at which the wizard last exited. 200000000 ticks of 100 ns is 20 seconds, the
		/// minimum gap between wizard runs.
		/// </summary>
		private static long wasJustLaunched = 0L;
		private static long wasJustLaunchedTimeout = 200000000L;

		/// <summary>
		/// Mirrors the Win32 STARTUPINFO structure in sequential order; pointer and handle fields
		/// are declared as 32-bit ints.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public class StartupInfo {
			public int cb;
			public string lpReserved;
			public string lpDesktop;
			public string lpTitle;
			public int dwX;
			public int dwY;
			public int dwXSize;
			public int dwYSize;
			public int dwXCountChars;
			public int dwYCountChars;
			public int dwFillAttribute;
			public int dwFlags;
			public short wShowWindow;
			public short cbReserved2;
			public int lpReserved2;
			public int hStdInput;
			public int hStdOutput;
			public int hStdError;
		}

		/// <summary>
		/// Receives the handles and ids of the new process; only hProcess is read here.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public class ProcessInformation {
			public int hProcess;
			public int hThread;
			public int dwProcessId;
			public int dwThreadId;
		}

		/// <summary>
		/// Security attributes and environment are declared as uint so that 0 can be passed as a
		/// null pointer.
		/// </summary>
		[DllImport("kernel32")]
		private static extern bool CreateProcess(
			string lpApplicationName,
			string lpCommandLine,
			//SECURITY_ATTRIBUTES  
			uint lpProcessAttributes,
			//SECURITY_ATTRIBUTES  
			uint lpThreadAttributes,
			bool bInheritHandles,
			uint dwCreationFlags,
			//LPVOID
			uint lpEnvironment,
			//LPCTSTR
			string lpCurrentDirectory,
			StartupInfo  lpStartupInfo,
			ProcessInformation lpProcessInformation);

		/// <summary>
		/// Kills the Java child by its process handle; closeAll uses it.
		/// </summary>
		[DllImport("kernel32")]
		private static extern bool TerminateProcess(
			int hProcess,
			uint uExitCode);

		/// <summary>
		/// Returns the module handle, or 0 when the library cannot be loaded.
		/// </summary>
		[DllImport("kernel32")]
		private static extern uint LoadLibrary(
			string lpLibFileName);

		/// <summary>
		/// Takes our listening port and a UI flag. Callers treat a non-negative result as the SKU
		/// code and a negative one as failure.
		/// </summary>
		[DllImport("Sanctuary.dll")]
		private static extern int LaunchDelphiLicense(int handle, bool withUI);

		/// <summary>
		/// Status queries on the loaded library, used for debug output, expiry handling and
		/// GetLicenseInfo.
		/// </summary>
		[DllImport("Sanctuary.dll")]
		private static extern bool IsLicensed();
		[DllImport("Sanctuary.dll")]
		private static extern bool UsingLicenseServer();
		[DllImport("Sanctuary.dll")]
		private static extern bool IsBelise();
		[DllImport("Sanctuary.dll")]
		private static extern bool IsFlexlm();
		[DllImport("Sanctuary.dll")]
		private static extern int DaysLeft();
		[DllImport("Sanctuary.dll")]
		private static extern bool IsNaggy();
		[DllImport("Sanctuary.dll")]
		private static extern bool IsTerm();
		[DllImport("Sanctuary.dll")]
		private static extern bool IsTrial();
		[DllImport("Sanctuary.dll")]
		private static extern bool MissingLicenseKey();
		[DllImport("Sanctuary.dll")]
		private static extern bool LicenseCheckin();
		[DllImport("Sanctuary.dll")]
		private static extern bool LicenseCheckoutBelise();
		[DllImport("Sanctuary.dll")]
		private static extern bool LicenseCheckinFully();
		[DllImport("Sanctuary.dll")]
		private static extern int LicenseType();
		[DllImport("Sanctuary.dll")]
		private static extern bool IsConnected();
		[DllImport("Sanctuary.dll")]
		private static extern int MinutesBorrowed();

		/// <summary>
		/// An hWnd of 0 gives the box no owner. The return value is the Win32 id of the pressed
		/// button.
		/// </summary>
		[DllImport("User32.dll", EntryPoint="MessageBox", CharSet=CharSet.Auto)]
		public static extern int Win32MessageBox(
			uint hWnd, string text, string caption, uint type); 

		/// <summary>
		/// Arguments are compared exactly and case-sensitively. SEPARATE skips starting the Java
		/// client; DEBUG turns on the debug client mode.
		/// </summary>
		public static int Main(string[] args) {
			for (int i=0; i<args.Length; i++) {
				if (String.Compare("SEPARATE", args[i]) == 0) {
					_isLicenseManagerSeparated = true;
				}
				else if (String.Compare("DEBUG", args[i]) == 0 ) {
					_isLicServerSeparejted = true;
				}
			}
			int result = launchLicense();
			return result;
		}

		/// <summary>
		/// Reads the config only once; later calls do nothing until reInitializeParameters is
		/// called directly.
		/// </summary>
		private static void initializeParameters() {
			if (_isInitialized) return;
			reInitializeParameters();
		}

		/// <summary>
		/// Applies server.config on top of the current flag values. If the file is missing or
		/// unreadable, the exception is logged and the defaults stay.
		/// </summary>
		public static void reInitializeParameters() {
			StreamReader reader = null;
			// The flag is set before reading, so the printDebug call in the catch block, which
			// itself calls initializeParameters, cannot start a second read.
			_isInitialized = true;
			try {
				reader = new StreamReader(
					getInstallationDirectory() + server);
				string line = null;

				// Lines must match exactly, with either no spaces or one space on each side of
				// "=", and case matters. A later line overrides an earlier one for the same flag;
				// unknown lines are ignored.
				while ((line = reader.ReadLine()) != null) {
					if (line.Equals("license.disable = true") ||
						line.Equals("license.disable=true")
					) {
					}
					else if(line.Equals("license.sanctuary.debug = true") ||
						line.Equals("license.sanctuary.debug=true")
					) {
						_isLicServerSeparejted = true;
					}else if(line.Equals("license.sanctuary.debug = false") ||
							 line.Equals("license.sanctuary.debug=false")
							 ) {
						_isLicServerSeparejted = false;
					}else if(line.Equals("license.sanctuary.debug.1 = true") ||
							 line.Equals("license.sanctuary.debug.1=true")
							 ) {
						_isClientSeparated = true;
					}else if(line.Equals("license.sanctuary.waitingdialog = true") ||
							 line.Equals("license.sanctuary.waitingdialog=true")
							 ) {
						_isWindowVisible = true;
					}else if(line.Equals("license.sanctuary.waitingdialog = false") ||
							 line.Equals("license.sanctuary.waitingdialog=false")
							 ) {
						_isWindowVisible = false;
					}else if(line.Equals("license.sanctuary.client = java") ||
							 line.Equals("license.sanctuary.client=java")
							 ) {
						clientCode = IS_JAVA;
					}else if(line.Equals("license.sanctuary.client = delphi") ||
							 line.Equals("license.sanctuary.client=delphi")
							 ) {
						clientCode = IS_DELPHI;
					}else if(line.Equals("license.infomessages = true") ||
							 line.Equals("license.infomessages=true")
							 ) {
						_isInfoMessages = true;
					}else if(line.Equals("license.infomessages = false") ||
							 line.Equals("license.infomessages=false")
							 ) {
						_isInfoMessages = false;
					}else if(line.Equals("license.debug.featuretable = true") ||
							 line.Equals("license.debug.featuretable=true")
							 ) {
						_debug_featuretable = true;
					}else if(line.Equals("license.debug.featuretable.1 = true") ||
							 line.Equals("license.debug.featuretable.1=true")
							 ) {
						_debug_featuretable_1 = true;
					}else if(line.Equals("license.debug.external = true") ||
							 line.Equals("license.debug.external=true")
							 ) {
						_debug = true;
					}else if(line.Equals("license.debug.external.1 = true") ||
							 line.Equals("license.debug.external.1=true")
							 ) {
						_debug1 = true;
					}else if(line.Equals("license.debug.external.2 = true") ||
							 line.Equals("license.debug.external.2=true")
							 ) {
						_debug2 = true;
					}
				}
			}
			catch (Exception e) {
				printDebug(""+e);
			}
			finally {
				try {
					if (reader != null) {
						reader.Close();
						reader = null;
					}
				}
				catch (Exception e) {
					printDebug(""+e);
				}
			}
		}

		/// <summary>
		/// Binds one UDP socket on loopback for incoming client messages. On a bind failure the
		/// port is logged as busy and the next one is tried. If all 100 fail, the socket stays null
		/// and the port stays 0.
		/// </summary>
		private static void openPort() {
			if (isTerminated) return;
			isTerminated = true;
			int port = 0;
			for (int i=0; i<NUM_PORTS; i++) {
				try {
					port = INITIAL_PORT+i;
					Socket mySocket = new Socket(
						AddressFamily.InterNetwork,
						SocketType.Dgram,
						ProtocolType.Udp);
					printDebug("Bind socket to port "+port);
					IPEndPoint myEp = new IPEndPoint(IPAddress.Loopback,port);
					mySocket.Bind(myEp);
					sanctuaryServerSocket = mySocket;
					sanctuaryServerPort = port;
					break;
				}
				catch (System.Exception) {
					printDebug("Exception: port "+port+" is busy");
					continue;
				}
			}
		}

		/// <summary>
		/// Calls into the library with the listening port, marking the call as in progress while it
		/// runs so that nested guards can see it.
		/// </summary>
		private static int 	launchDelphiLicense() {
			if (__isWizardLaunched && _debug_nodelphi) {
				return sanctuarySkuCode;
			}
			int exitCode = -1;
			try {
				__isWizardLaunched = true;
				tryLoadingDll(false);
				exitCode = LaunchDelphiLicense(sanctuaryServerPort, _isLicServerSeparejted);
			}
			finally {
				__isWizardLaunched = false;
			}
			return exitCode;
		}

		/// <summary>
		/// Loads the library from the resolved path once. It is skipped for the Java client, and
		/// after the first attempt. It saves and restores the in-progress flag, so a caller's
		/// setting survives.
		/// </summary>
		private static void tryLoadingDll(bool __wait) {
			bool oldWhenCheckinout = __isWizardLaunched;
			if (justFailedDelphiLicense || (__wait && _debug_nodelphi) || clientCode == IS_JAVA)
				return;
			try {
				try {
					justFailedDelphiLicense = true;
					__isWizardLaunched = true;
					ourDllFullPath = getFullName(DLLNAME);
					if (__debug)
						isClientSeparated = true;
					printDebug("Loading dll from "+ourDllFullPath);
					if (moduleHandle == 0)
						moduleHandle = LoadLibrary(ourDllFullPath);
					printDebug("Dll handle="+moduleHandle);
				}
				catch (System.Exception) {
				}
			}
			finally {
				__isWizardLaunched = oldWhenCheckinout;
			}
		}

		/// <summary>
		/// Starts the reading thread for either client but the timer thread only for the Java
		/// client. The null checks keep each thread single.
		/// </summary>
		private static void launchTimerThread() {
			if (readingThread == null) {
				readingThread = new Thread(new ThreadStart(readingThreadExecute));
				readingThread.Start();
			}
			if ((clientCode == IS_JAVA) && (timerThread == null)) {
				timerThread = new Thread(new ThreadStart(timerThreadExecute));
				timerThread.Start();
			}
		}

		/// <summary>
		/// Records the calling thread the first time only; the Java path later suspends this
		/// thread.
		/// </summary>
		private static void launchMainThread() {
			if (mainThread == null) {
				mainThread = Thread.CurrentThread;
			}
		}

		/// <summary>
		/// Returns 0 when licensed and 1 otherwise, reusing an existing license. The Java path
		/// blocks the caller until another thread resumes it; the library path runs its dialogs on
		/// the caller's thread.
		/// </summary>
		public static int launchLicense() { 
			printDebug2("LaunchSanctuary.launchLicense()");
			if (isLicenseValid()) {
				return 0; 
			}
			// Forgets the previous client choice so that detection below can run again, unless the
			// config forces a choice.
			clientCode = UNKNOWN;
			_result = 1;
			initializeParameters();
			if (_isLicenseEnabled) {
				return 0;
			}
			if (whenCheckinout && _debug_nodelphi) {
				return _result;
			}
			whenCheckinout = true;
			try {
				// Detection prefers the library: if Sanctuary.dll exists, the client is native.
				// Otherwise both the jar and javaw.exe must exist for the client to be Java.
				if (clientCode == UNKNOWN) {
					try {
						if (File.Exists(DLLPATH)) {
							clientCode = IS_DELPHI;
						}
						else if (File.Exists(getInstallationDirectory()+JARPATH) &&
							File.Exists(getInstallationDirectory()+JAVAPATH)) {
							clientCode = IS_JAVA;
						}
					}
					catch (System.Exception) {
					}
				}
				if (clientCode == IS_JAVA) {
					printDebug("=== Java license client started ===");
				}
				else if (clientCode == IS_DELPHI) {
					printDebug("=== Delphi license client started ===");
				}else{
					printDebug("=== Unknown license client. License invalid ===");
					return _result;
				}

				// Process launching
				closeAll(false);
				noConnections = 0;
				launchMainThread();
				openPort();
				if (_isWindowVisible && clientCode == IS_JAVA) {
					messageboxThread = new Thread(new ThreadStart(messageboxThreadExecute));
					messageboxThread.Start();
				}
				launchTimerThread();

				if (clientCode == IS_JAVA) {

					isClientSeparated = true;

					// The child inherits handles and gets no explicit directory or environment.
					// Only its process handle is kept, for closeAll.
					StartupInfo  lpStartupInfo = new StartupInfo();
					ProcessInformation proc = new ProcessInformation();
					// 68 is the byte size of the layout above with four-byte pointers: 4 + 3×4 +
					// 8×4 + 2×2 + 4×4.
					lpStartupInfo.cb = 68;
					if (_isLicServerSeparejted) {
						lpStartupInfo.wShowWindow = 1;
					}else{
						lpStartupInfo.wShowWindow = 0;
					}

					string lpCommandLine;
					if (!_isLicenseManagerSeparated) {
						if (_isLicServerSeparejted) {
							lpCommandLine =
							"\""+getInstallationDirectory()+CMD_TEMPLATE_HEAD
							+getInstallationDirectory()+CMD_TEMPLATE_TAIL
							+sanctuaryServerPort+" DEBUG INFO";
						}else{
							lpCommandLine =
							"\""+getInstallationDirectory()+CMD_TEMPLATE_HEADW
							+getInstallationDirectory()+CMD_TEMPLATE_TAIL
							+sanctuaryServerPort;
						}
						printDebug("Execute command: " + lpCommandLine);
	
						// With the port 32000, the windowless form ends in "...\lib\sanctuary.jar"
						// license.SanctuaryGate 32000; the debug form appends DEBUG INFO.
						bool execute = CreateProcess(
							null,
							lpCommandLine,
							0, 0, true, 0, 0, null,
							lpStartupInfo,
							proc);
						processHandle = proc.hProcess;

						printDebug("Command executed: "+execute);
		            }
					// If the timer has already given up before this point, the thread returns
					// failure instead of suspending with nobody left to resume it.
					if (noConnections > MAX_NOCONNECT_STEPS) {
						printDebug("NOCONNECT STEPS count exceed maximum alowed. License invalid");
						closeMessagePane();
						return _result;
					}

					printDebug("CurrentThread suspended");
					// The flag is set before Suspend so that a resumer finds it. The reading
					// thread sets _result to 0 before it resumes; the timer and cancel paths leave
					// 1.
					isSuspended = true;
					mainThread.Suspend();
					printDebug("CurrentThread resumed");

					closeMessagePane();
				}else if (clientCode == IS_DELPHI) {
					// The library path needs a loaded module; without one it shows the
					// corrupted-client text with a single OK button and returns 1.
					tryLoadingDll(__isWizardLaunched);
					if (moduleHandle == 0) {
						// Error launching...
						string[] Ms =  {OK};
						showMessage(
							DELPHI_CLIENT_CORRUPTED,
							WAITING_TITLE, Ms, null, 0);
						return 1;
					}

					bool ret = false;
					bool done = false;
					sanctuarySkuCode = -1;
					// done is set true at the top of each pass and nothing sets it false again, so
					// break and continue both leave the loop after one pass. Exceptions inside the
					// loop are swallowed with ret unchanged.
					while (!done) {
						done = true;
						try {
							// A non-negative result is taken as the SKU code and marks success;
							// the debug block after it only logs the library state.
							int _tmp_skuCode = launchDelphiLicense();
							if (_tmp_skuCode>=0) {
								sanctuarySkuCode = _tmp_skuCode;
								ret = true;
							}
							try {
								printDebug("LaunchLicense ret code="+ret);
								printDebug("LaunchLicense sku code="+_tmp_skuCode);
								printDebug("isLicensed="+IsLicensed());
								printDebug("usingLicenseServer="+UsingLicenseServer());
								printDebug("isBelise="+IsBelise());
								printDebug("isFlexlm="+IsFlexlm());
								printDebug("daysLeft="+DaysLeft());
								printDebug("isNaggy="+IsNaggy());
								printDebug("isTerm="+IsTerm());
								printDebug("isTrial="+IsTrial());
								printDebug("missing key="+MissingLicenseKey());

								try {
									printDebug("license type="+LicenseType());
									printDebug("is connected="+IsConnected());
									printDebug("minutesBorrowed="+MinutesBorrowed());
								}catch(Exception) {
									printDebug("!!! Old sanctuary dll version. Checkin/checkout impossible!");
								}
							}
							catch(Exception) {
							}
							bool shouldRefreshLicence = false;
							// A missing key ends with 1 after a notice. When a license server is
							// in use, the outcome of the login call alone decides.
							if (MissingLicenseKey()) {
								showMessage(MISSING_LICENSE_KEY,
								            WAITING_TITLE, null, null, 0);
								printDebug("Finish: No License");
								return 1;
							}
							else if (UsingLicenseServer()) {
								if (ret) break;// valid login to license server
								// invalid login to license server
								printDebug("Finish: No License");
								return 1;
							}
							// Term or trial licenses follow the day count. With 0 or fewer days, a
							// refresh is needed. With exactly 1 day, a warning is shown and the
							// call succeeds. A nagging license with, say, 5 days shows the count,
							// opens the wizard and succeeds. Other licenses fall through to the
							// refresh check.
							int days = DaysLeft();
							if (IsTerm() || IsTrial()) {
								if (days <=0) {
									shouldRefreshLicence = true;
								}else if (days == 1) {
									showMessage(LICENSE_EXPIRES_TOMORROW,
										WAITING_TITLE,
										null, null, 0);
									licensed = true;
									_result = 0;
									licenseJustRefreshed();
									return 0;
								}else if (IsNaggy() && days > 0) {
									showMessage(
										LICENSE_EXPIRESH+" "+days+" "+LICENSE_EXPIRESL,
										WAITING_TITLE,
										null, null, 0);
									launchLicenseWizard();
									licensed = true;
									_result = 0;
									licenseJustRefreshed();
									return 0;
								}else{
									shouldRefreshLicence = true;
								}
							}else{
								shouldRefreshLicence = true;
							}
							// A successful library call wins even when a refresh was flagged; the
							// dialog appears only when that call failed.
							if (ret) break;
							if (shouldRefreshLicence) {
								// OK reruns the wizard and the library. Cancel, or an Abort
								// returned because the dialog could not be shown, ends with 1.
								string[] Ms =  {LAUNCH_LICENSE_MANAGER, EXIT_TOGETHER};
								DialogResult[] results =
									{DialogResult.OK/*Yes*/, DialogResult.Cancel/*No*/};
								DialogResult result =
									showMessage(LICENSE_EXPIRED,
									WAITING_TITLE, Ms, results, 0);
								if (result == DialogResult.OK/*Yes*/ ) {
									launchLicenseWizard();
									int _tmp_skuCode2 = launchDelphiLicense();
									if (_tmp_skuCode2<0) continue;
									licensed = true;
									_result = 0;
									sanctuarySkuCode = _tmp_skuCode2;
									ret = true;
								}else if(result == DialogResult.Cancel/*No*/) {
									return 1;
								}else{//Cannot show message
									return 1;
								}
							}else{
								break;
							}

						}catch(System.Exception) {
						}
					}//while
					// Sends the valid-license notification and sets the result to 0 only on
					// success; a failed pass leaves _result at 1.
					if (ret) {
						licensed = true;
						_result = 0;
						licenseJustRefreshed();
					}
				}
				printDebug("License Client returns "+_result);
				// Debug check of two table entries, using whatever SKU code was just set.
				if (_debug_featuretable) {
					bool licEnabled = GetBooleanFeature(LICENSE_ENABLED);
					bool licDisabled = GetBooleanFeature(LICENSE_DISABLED);
					printDebug(LICENSE_ENABLED+" returns "+licEnabled);
					printDebug(LICENSE_DISABLED+" returns "+licDisabled);
				}
			}finally {
				whenCheckinout = false;
			}
			return _result;
		}

		/// <summary>
		/// Runs the registration wizard if more than 20 seconds have passed since it last exited,
		/// then relaunches the library client, restarts the threads and reloads features for the
		/// new SKU code.
		/// </summary>
		public static void registerLicense() {
			int exitCode = -1;
			initializeParameters();
			printDebug2("LaunchSanctuary.registerLicense()");
			try {
				DateTime _tmp_dt = DateTime.Now;
				long wasExecuted = _tmp_dt.Ticks;
				printDebug("launchWizard Time/Timeout="+wasExecuted+"/"+
					(wasExecuted-wasJustLaunched));
				if (wasExecuted-wasJustLaunched>wasJustLaunchedTimeout) {
					exitCode = launchLicenseWizard();
					printDebug("exitCode="+exitCode+" oldSku="+sanctuarySkuCode);
					// Warns when the wizard exits with a code from 1 to 254 that differs from the
					// current SKU code; for example, exit 31 against code 30 shows the warning
					// with the information icon (64).
					if (exitCode>0 && exitCode<255 && sanctuarySkuCode > 0 &&
							exitCode != sanctuarySkuCode) {
						Win32MessageBox(0, REGISTRATION_WARNING, WALLAWALLA_LICENSE_MANAGEMENT, 64);
					}
				}
				// Makes sure a listening port and the library exist before asking the library
				// again; without both, the license state is left as it was.
				openPort();
				tryLoadingDll(__isWizardLaunched);
				if (sanctuaryServerPort > 0 && moduleHandle != 0) {
					if (!licensed || !_isLicenseDisabled) {
						try {
							int skuCode = launchDelphiLicense();
							licensed = IsLicensed();
							launchMainThread();
							launchTimerThread();
							if (licensed) {
								licenseJustRefreshed();
							}
							if (skuCode >= 0 && licensed ) {
								sanctuarySkuCode = skuCode;
								loadFeatures(""+sanctuarySkuCode);
							}
						}catch (System.Exception) {
						}
					}
				}
			}catch (System.Exception) {
			}
		}

		/// <summary>
		/// Same follow-up as registerLicense, but it runs LicenseManager.exe with no arguments from
		/// the lib folder, waits for it, and does not use the 20-second gap.
		/// </summary>
		public static void launchLicenseManager() {
			int exitCode = -1;
			initializeParameters();
			printDebug2("LaunchSanctuary.launchLicenseManager()");
			String LicenseManager = getFullName(LICENSEMANAGERNAME);
			LicenseManager = "\"" + LicenseManager + "\"";
			try {
				Process proc = new Process();
				ProcessStartInfo procStartInfo = proc.StartInfo;
				procStartInfo.Arguments = "";
				procStartInfo.ErrorDialog = false;
				procStartInfo.FileName = getFullName(LICENSEMANAGERNAME);
				procStartInfo.UseShellExecute = false;
				procStartInfo.WorkingDirectory = getInstallationDirectory()+"lib";
				printDebug("Execute command: " + "\"" + procStartInfo.FileName + 
					"\" " + procStartInfo.Arguments);
				proc.Start();
				proc.WaitForExit();
				exitCode = proc.ExitCode;
            
			}catch (System.Exception) {
				printDebug("Exception by executing");
			}
			printDebug("exitCode="+exitCode+" oldSku="+sanctuarySkuCode);
			if (exitCode>0 && exitCode<255 && sanctuarySkuCode > 0 &&
				exitCode != sanctuarySkuCode) {
				Win32MessageBox(0, REGISTRATION_WARNING,
					WALLAWALLA_LICENSE_MANAGEMENT, 64);
			}
			openPort();
			tryLoadingDll(__isWizardLaunched);
			if (sanctuaryServerPort > 0 && moduleHandle != 0) {
				if (!licensed || !_isLicenseDisabled) {
					try {
						int skuCode = launchDelphiLicense();
						licensed = IsLicensed();
						launchMainThread();
						launchTimerThread();
						if (licensed) {
							licenseJustRefreshed();
						}
						if (skuCode >= 0 && licensed ) {
							sanctuarySkuCode = skuCode;
							loadFeatures(""+sanctuarySkuCode);
						}
					}catch (System.Exception) {
					}
				}
			}
		}

		/// <summary>
		/// Returns -1 without running the wizard when it exited less than 20 seconds ago; otherwise
		/// it blocks until the wizard exits and returns its exit code.
		/// </summary>
		private static int launchLicenseWizard() {
			int exitCode = -1;
			DateTime _tmp_dt = DateTime.Now;
			long wasExecuted = _tmp_dt.Ticks;
			printDebug("launchLicenseWizard Time/Timeout="+wasExecuted+"/"+
				(wasExecuted-wasJustLaunched));
			if (wasExecuted-wasJustLaunched<wasJustLaunchedTimeout) {
				return exitCode;
			}
			try {
	        
				Process proc = new Process();
				ProcessStartInfo procStartInfo = proc.StartInfo;
				// With SKU code 30 the arguments are "10062 30"; before any SKU code is known they
				// are "10062 -1".
				procStartInfo.Arguments = ""+PRODUCT_ID+" "+sanctuarySkuCode;
				procStartInfo.ErrorDialog = false;
				procStartInfo.FileName = getFullName(WIZARDNAME);
				procStartInfo.UseShellExecute = false;
				procStartInfo.WorkingDirectory = getInstallationDirectory()+"lib";
				printDebug("Execute command: " + "\"" + procStartInfo.FileName + 
					"\" " + procStartInfo.Arguments);

				proc.Start();
				proc.WaitForExit();
				exitCode = proc.ExitCode;
				// The time is taken after the wizard exits, so the 20-second gap counts from the
				// end of the previous run.
				_tmp_dt = DateTime.Now;
				wasJustLaunched = _tmp_dt.Ticks;
			}
			catch (System.Exception) {
				printDebug("Exception by executing");
			}
			return exitCode;
		}

		/// <summary>
		/// Shows each message in a box when _debug is set, and writes it to the output pane in
		/// debug client mode. It initialises the settings on first use.
		/// </summary>
		private static void printDebug(string s) {
			if (_debug) {
				Win32MessageBox(0, s, "LaunchSanctuary.debugPrint", 0);
			}
			if (!_isInitialized)
				initializeParameters();
			if (_isLicServerSeparejted) {
				setTempStatusString("[LaunchSanctuary] "+s);
			}
		}

		/// <summary>
		/// Message-box-only logger switched by the license.debug.external.1 line.
		/// </summary>
		private static void printDebug1(string s) {
			if (!_isInitialized)
				initializeParameters();
			if (_debug1) {
				Win32MessageBox(0, s, "LaunchSanctuary.debugPrint.1", 0);
			}
		}

		/// <summary>
		/// Like printDebug, but the box is switched by the license.debug.external.2 line.
		/// </summary>
		private static void printDebug2(string s) {
			if (!_isInitialized)
				initializeParameters();
			if (_debug2) {
				Win32MessageBox(0, s, "LaunchSanctuary.debugPrint.2", 0);
			}
			if (_isLicServerSeparejted) {
				setTempStatusString("[LaunchSanctuary] "+s);
			}
		}

		/// <summary>
		/// Feature-table logger; it writes to the output pane only when license.sanctuary.debug.1
		/// is set.
		/// </summary>
		private static void printDebug_featuretable(string s) {
			if (!_isInitialized)
				initializeParameters();
			if (_isClientSeparated) {
				setTempStatusString("[LaunchSanctuary] "+s);
			}
		}
		
		/// <summary>
		/// Runs under lockTerminate so that concurrent callers cannot tear down twice at once. It
		/// resets the license state to unlicensed with result 1, resumes mainThread only when asked
		/// to, and interrupts the timer and reading threads, including the calling thread if it is
		/// one of them.
		/// </summary>
		private static void closeAll(bool resumeMainThread) {
			lock(lockTerminate) {
				printDebug("All Closed!");
				closeMessagePane();
				if (sanctuaryServerSocket!=null) {
					try {
						sanctuaryServerSocket.Close();
						sanctuaryServerSocket = null;
						isTerminated = false;
					}catch (System.Exception e) {
						printDebug("Exception: "+e.Message);
					}
				}
				if (ourControlSocket!=null) {
					try {
						ourControlSocket.Close();
						ourControlSocket = null;
					}catch (System.Exception e) {
						printDebug("Exception: "+e.Message);
					}
				}
				if (processHandle != 0) {
					try {
						TerminateProcess(processHandle, 0);
						processHandle = 0;
					}catch (System.Exception e) {
						printDebug("Exception3: "+e.Message);
					}
				}
				licensed = false;
				_result = 1;
				// 4 is the limit itself. The timer's next increment pushes the count above it, and
				// a later launchLicense resets it to 0.
				noConnections = 4;
				if (resumeMainThread && mainThread != null && isSuspended) {
					try {
						lock(lockMainThread) {
							if (isSuspended) {
								mainThread.Resume();
								isSuspended = false;
							}
						}
					}catch (System.Exception e) {
						printDebug("Exception4: "+e.Message);
					}
				}
				if (timerThread!=null) {
					try {
						timerThread.Interrupt();
						timerThread = null;
					}catch (System.Exception e) {
						printDebug("Exception5: "+e.Message);
					}
				}
				if (readingThread != null) {
					try {
						readingThread.Interrupt();
						readingThread = null;
					}catch (System.Exception e) {
						printDebug("Exception: "+e);
					}
				}
			}//lock
		}//function

		/// <summary>
		/// Blocks for one datagram of up to 1024 bytes and resets the silence count when bytes
		/// arrive. On a null socket or an error it sleeps 100 ms and returns "", which the reading
		/// loop skips.
		/// </summary>
		private static string readSocket() {
			printDebug("Reading Socket");
			if (sanctuaryServerSocket == null) {
				Thread.Sleep(NUM_PORTS);
				return "";
			}
			try {
				byte[] readBuffer = new byte[MAX_LENGTH];
				int count = sanctuaryServerSocket.Receive(readBuffer);
				if (count > 0) {
					noConnections = 0;
					if (isClientSeparated) {
						return Encoding.Default.GetString(readBuffer, 0, count);
					}else{
						return Encoding.ASCII.GetString(readBuffer, 0, count);
					}
				}
			} catch (Exception mse) {
				printDebug(mse.Message);
			}
			if (sanctuaryServerSocket != null) {
				Thread.Sleep(NUM_PORTS);
				printDebug("Error by Socket reading");
			}
			return "";
		}
		
		/// <summary>
		/// Sends CONTROLCODE + type + text as ASCII, for example "$$21354$$TIMER$$Launcher timer
		/// step = 3". It does nothing until parseInitString has created the control socket.
		/// </summary>
		private static void sendData(string license, string code) {
			if (ourControlSocket == null) return;
			lock(lockSend) {
				try {
					string msg = CONTROLCODE+license+code;
					printDebug(""+msg);
					int len = (msg.Length < MAX_LENGTH) ?
						msg.Length : MAX_LENGTH;
					byte[] sendBuff = new byte[len];
					Encoding.ASCII.GetBytes(msg, 0, len, sendBuff, 0);
					ourControlSocket.SendTo(sendBuff, controlEndPoint);
				}catch (System.Exception e) {
					printDebug(""+e.Message);
				}
			}
		}

		/// <summary>
		/// Runs on its own thread so that the modal dialog does not block launchLicense. Pressing
		/// the button ends the session as a failure and resumes the suspended main thread.
		/// </summary>
		private static void messageboxThreadExecute() {
			if (isDialogActive) {
				messageboxThread = null;
				return;
			}
			try {
				messagePane = new Form();
				Label waitingLabel = new Label();
				waitingLabel.Text = WAITING_TEXT;
				waitingLabel.Location = new Point(20,20);
				waitingLabel.Size = new Size(
					waitingLabel.PreferredWidth,
					waitingLabel.PreferredHeight);
				Button btn1 = new Button(); //OK/Cancel
				btn1.Text = WAITING_BUTTON; //OK/Cancel
				btn1.DialogResult = DialogResult.OK; //OK/Cancel
				// Centres the button under the label: its x position is 20 plus half the label
				// width minus half the button width.
				btn1.Location=new Point(20+waitingLabel.PreferredWidth/2-
					btn1.Size.Width/2,30+waitingLabel.PreferredHeight);

				messagePane.Text = WAITING_TITLE;
				messagePane.FormBorderStyle = FormBorderStyle.FixedDialog;
				messagePane.Size = new Size(40 + waitingLabel.PreferredWidth,
					40+waitingLabel.Size.Height
					+btn1.Size.Height
					+messagePane.Bounds.Height-messagePane.ClientRectangle.Height);
				messagePane.Controls.Add(waitingLabel);
				messagePane.Icon = null;
				messagePane.MaximizeBox = false;
				messagePane.AcceptButton = btn1;
				messagePane.StartPosition = FormStartPosition.CenterScreen;
				messagePane.ShowInTaskbar = true;
				messagePane.Controls.Add(btn1);

				DialogResult result = messagePane.ShowDialog();

				messagePane = null;
				messageboxThread = null;
				if (result == DialogResult.OK) {
					printDebug("MessageBox button pressed...");
					// Marks the wait as failed before closeAll resets the count and resumes
					// mainThread with result 1.
					noConnections = 5;
					closeAll(true);
				}
			}catch (System.Exception) {
			}finally{
				printDebug("Messagebox Thread terminated");
			}
		}

		/// <summary>
		/// Builds a modal dialog sized to its text. Null buttons give a single OK button, and
		/// missing results default to OK. It returns Abort if the dialog cannot be built or shown.
		/// </summary>
		private static DialogResult showMessage(string msg, string caption,
			string[] buttons, DialogResult[] results, int defaultButton) {
			try {
				Form _messagePane;
				_messagePane = new Form();
				Label labl = new Label();
				labl.Text = msg;
				labl.Location = new Point(20,20);
				int width = labl.PreferredWidth;
				int height = labl.PreferredHeight;
				if (width < 200) width = 200;
				labl.Size = new Size(width, height);
				if (buttons == null) {
					buttons = new string[1];
					buttons[0] = OK;
				}
				int buttonsCount = buttons.Length;
				Button[] btns = new Button[buttonsCount]; //OK/Cancel/Yes/No
				int maxTextWidth=0;
				int maxTextHeight=0;
				for (int i=0; i<buttonsCount; i++) {
					btns[i] = new Button(); 
					btns[i].Text = buttons[i]; 
					if (results != null && i < results.Length) {
						btns[i].DialogResult = results[i]; 
					}else{
						btns[i].DialogResult = DialogResult.OK; 
					}
					
					Label btnLbl = new Label();
					btnLbl.Text = buttons[i];
					// Every button takes the widest button text plus 11 px of padding and the
					// tallest plus 9 px, so all buttons share one size.
					int tmpWidth = btnLbl.PreferredWidth+11;
					int tmpHeight = btnLbl.PreferredHeight+9;
					if (maxTextWidth < tmpWidth) maxTextWidth = tmpWidth;
					if (maxTextHeight < tmpHeight) maxTextHeight = tmpHeight;
				}
				// Example: a label 200 px wide with two buttons of 90 px gives 2×90 + 8 = 188 px,
				// an offset of (200 − 188)/2 = 6, buttons at x 26 and 124, and a form 2×(6+20) +
				// 188 = 240 px wide.
				int buttonsWidth = buttonsCount*maxTextWidth + (buttonsCount-1)*8;
				int buttonsOffset = (width-buttonsWidth)/2;
				if (buttonsOffset < 0) 
					buttonsOffset = 0;
				for (int i=0; i<buttonsCount; i++) {
					btns[i].Location=new Point(20+buttonsOffset+
						i*(maxTextWidth+8),
						30+height);
					btns[i].Size = new Size(maxTextWidth,maxTextHeight);
					_messagePane.Controls.Add(btns[i]);
				}

				_messagePane.Text = caption;
				_messagePane.FormBorderStyle = FormBorderStyle.FixedDialog;
				_messagePane.Size = new Size(
					2*(buttonsOffset+20) + buttonsWidth,
					40+height
					+maxTextHeight
					+_messagePane.Bounds.Height-_messagePane.ClientRectangle.Height);
				_messagePane.Controls.Add(labl);
				_messagePane.Icon = null;
				_messagePane.MaximizeBox = false;
				// A default index outside the button range leaves the dialog without an accept
				// button.
				if (defaultButton < buttonsCount)
					_messagePane.AcceptButton = btns[defaultButton];
				_messagePane.StartPosition = FormStartPosition.CenterScreen;
				_messagePane.ShowInTaskbar = true;
				return _messagePane.ShowDialog();
			}catch (System.Exception e) {
				printDebug("Exception in Messagebox: "+e.Message);
			}
			// Abort is the only result callers see when the dialog failed.
			return DialogResult.Abort;
		}		
		
		/// <summary>
		/// Closes the waiting dialog under lockMessageBox, so only one thread closes it and clears
		/// the field.
		/// </summary>
		private static void closeMessagePane() {
			try {
				lock (lockMessageBox) {
					if (messagePane != null) {
						printDebug("MessageBox closed...");
						messagePane.Close();
						messagePane = null;
					}
				}
				if (isModalDialogActive) {
					lock (lockMessageBoxThread) {
						if (messageboxThread != null) {
							printDebug("MessageBox Thread terminated...");
							messageboxThread.Interrupt();
							messageboxThread = null;
						}
					}
				}
			}catch(System.Exception e) {
				printDebug(""+e.Message);
			}
		}
	
		/// <summary>
		/// Each step sends a keep-alive, counts one silent step and sleeps for ten seconds. After
		/// more than four silent steps it reports the failure, resumes mainThread with result 1 and
		/// calls closeAll. That interrupt ends this thread at its next sleep.
		/// </summary>
		private static void timerThreadExecute() {
			timerStep = 0;
			printDebug("Timer Thread Started");
			try {
				while (true) {
					sendData(TIMER_MESSAGE, "Launcher timer step = "+timerStep);
					noConnections++;
					Thread.Sleep(TIMER_STEP);
					printDebug("Timer Step " + timerStep);
					// readSocket resets the count whenever a datagram arrives, so only continuous
					// silence reaches this branch.
					if (noConnections > MAX_NOCONNECT_STEPS) {
						printDebug(CANNOT_CONNECT_MSG);
						messageBox(CANNOT_CONNECT_MSG);
						if (mainThread != null)
							if (isSuspended) {
								printDebug("Cannot conect Sanctuary. Plagin won't be started");
								_result = 1;
								lock(lockMainThread) {
									if (isSuspended) {
										mainThread.Resume();
										isSuspended = false;
									}
								}
								printDebug("Main thread resumed.");
							}
						noConnections = 5;
						closeAll(true);
					}
					timerStep++;
				}
			}catch(System.Exception) {
				
			}
			finally {
				printDebug("Timer Thread Finished");
			}
		}

		/// <summary>
		/// Loops until the socket disappears, dispatching each datagram on its first 16 characters,
		/// CODE plus a type code. A null socket is treated as a lost connection and ends the
		/// session.
		/// </summary>
		private static void readingThreadExecute() {
			printDebug("Listening Thread Started");
			try {
				while (true) {
					if (sanctuaryServerSocket == null) {
						printDebug("Listening Thread Terminated (socket=null)");
						printDebug(CANNOT_CONNECT_MSG);
						messageBox(CANNOT_CONNECT_MSG);
						noConnections = 5;
						closeAll(true);
						return;
					}
					/* At first we can wait server to send us messages */
					string inMsg = readSocket();
					printDebug("Reading message <"+inMsg+">");
					// Empty strings come from timeouts, errors or a missing socket in readSocket;
					// they are skipped rather than parsed.
					if (inMsg.Length == 0) {
						continue;
					}
					printDebug(""+inMsg);
					try {
						// OurMessageLen is 8 + 8 = 16. A datagram shorter than that throws here
						// and is logged as "error in message". For "$$12345$$LICENS$32100$11$OK"
						// the rest is "32100$11$OK".
						string messageLine = inMsg.Substring(OurMessageLen);
						if (String.Compare(CODE+LIC_INFO_MESSAGE, 0, inMsg, 0, OurMessageLen) == 0) {
							string info = parseInitString(messageLine);
							printDebug("LicInfoMessage:"+messageLine);
							licenseInformation(info);
						}else if (String.Compare(CODE+INFO_MESSAGE, 0, inMsg, 0, OurMessageLen) == 0) {
							string resByLic = parseInitString(messageLine);
							printDebug("InfoMessage:"+messageLine);
							if (resByLic != null && resByLic.Length > 0)
								setTempStatusString(resByLic);
						}else if (String.Compare(CODE+ERROR_MESSAGE, 0, inMsg, 0, OurMessageLen) == 0) {
							printDebug("ErrorMessage to MessagePane: "+messageLine);
							if (messageLine.Length > 0)
								messageBox(messageLine);
						}else if (String.Compare(CODE+STOP_MESSAGE, 0, inMsg, 0, OurMessageLen) == 0) {
							// A stop message removes the license and the SKU code, sends the
							// invalid notification and then tears everything down, resuming a
							// waiting main thread with result 1.
							printDebug("StopMessage to MessagePane: "+messageLine);
							licensed = false;
							sanctuarySkuCode = -1;
							if (messageLine.Length > 0)
								messageBox(messageLine);
							noConnections = 5;
							licenseExpired();
							closeAll(true);
						}else if (String.Compare(CODE+LICENSED_MESSAGE, 0, inMsg, 0, OurMessageLen) == 0) {
							// A licensed message closes the waiting dialog and sets the result to
							// 0 before resuming mainThread; its payload also sets up the control
							// socket through parseInitString.
							printDebug("Licensed message: "+messageLine);
							closeMessagePane();
							licensed = true;
							string resByLic = parseInitString(messageLine);
							if (resByLic != null && resByLic.Length > 0) {
								setTempStatusString(resByLic);
								printDebug("Message Licensed: "+resByLic);
							}
							if (mainThread != null) {
								if (isSuspended) {
									printDebug("License OK. You can continue executing");
									_result = 0;
									lock(lockMainThread) {
										if (isSuspended) {
											mainThread.Resume();
											isSuspended = false;
										}
									}
									printDebug("Main thread resumed.");
								}
							}
						}else if (String.Compare(CODE+DIALOG_MESSAGE, 0, inMsg, 0, OurMessageLen) == 0) {
							// Any dialog shown by the client replaces the waiting pane; the flag
							// also stops a later waiting dialog from opening.
							isDialogActive = true;
							closeMessagePane();
						}
					}catch(System.Exception) {
						printDebug("error in message");
					}
				}
			}
			finally {
				printDebug("Listening Thread Finished");
				readingThread = null;
			}
		}

		/// <summary>
		/// Parses "port$flags$message". For "32100$10$Hi", check-in becomes possible and check-out
		/// does not, the message is "Hi", and the first call opens a UDP socket aimed at loopback
		/// port 32100. With no '$' it returns null and opens nothing. With only one '$', the
		/// substring throws and null is returned.
		/// </summary>
		private static string parseInitString(string resultByLicense) {
			int indx = resultByLicense.IndexOf('$');
			string port = null;
			string message = null;
			try {
				if (indx != -1) {
					int indx2 = resultByLicense.IndexOf('$', indx+1);
					port = resultByLicense.Substring(0, indx);
					string availability = resultByLicense.Substring(indx+1, indx2-indx-1);
					printDebug("port="+port+" checkInOutPossible="+availability);
					_isCheckInPossible =
						(String.Compare(availability.Substring(0, 1), "1") == 0);
					_isCheckOutPossible =
						(String.Compare(availability.Substring(1, 1), "1") == 0);
					// This test comes after a substring that already needed a second '$', so an
					// input without one never reaches it.
					if (indx2 != -1) {
						message = resultByLicense.Substring(indx2+1);
						printDebug("message=<"+message+">");
					}
				}
				// Only the first announced port is used; later messages cannot move the control
				// endpoint while the socket exists.
				if (ourControlSocket == null && port != null) {
					ourControlPort = Int32.Parse(port);
					printDebug("ourControlPort="+ourControlPort);
					Socket mySocket = new Socket(
						AddressFamily.InterNetwork,
						SocketType.Dgram,
						ProtocolType.Udp);
					printDebug("Control Socket opened. Port="+ourControlPort);
					IPEndPoint myEp = new IPEndPoint(IPAddress.Loopback,ourControlPort);
					controlEndPoint = myEp;
					ourControlSocket = mySocket;
				}
			}catch(System.Exception) {
			}
			return message;
		}

		/// <summary>
		/// Clears the license and the check-in and check-out flags, then sends the invalid-license
		/// notification; notification failures are ignored.
		/// </summary>
		private static void licenseExpired() {
			licensed = false;
			_isCheckInPossible = false;
			_isCheckOutPossible = false;
			printDebug("Notification: License expired");
			try {
				Elrevia.Together.OpenAPI3.Notify.NotificationDispatcher.Instance.SendNotification(
				   new Elrevia.Together.OpenAPI3.Notify.NotificationEventArgs(
				   Elrevia.Together.OpenAPI3.Notify.EVENT_CATEGORY.LICENSE,
				   Elrevia.Together.OpenAPI3.Notify.LICENSE_EVENTS.INVALID, null));
			}catch(System.Exception) {
			}
		}
	
		/// <summary>
		/// Marks the license valid and sends the valid-license notification; notification failures
		/// are ignored.
		/// </summary>
		private static void licenseJustRefreshed() {
			licensed = true;
			printDebug("Notification: License valid");
			try {
				Elrevia.Together.OpenAPI3.Notify.NotificationDispatcher.Instance.SendNotification(
					new Elrevia.Together.OpenAPI3.Notify.NotificationEventArgs(
					   Elrevia.Together.OpenAPI3.Notify.EVENT_CATEGORY.LICENSE,
					   Elrevia.Together.OpenAPI3.Notify.LICENSE_EVENTS.VALID, null));
			}catch(System.Exception) {
			}
		}

		/// <summary>
		/// Set from the two flag characters of the last parsed init string; licenseExpired clears
		/// both.
		/// </summary>
		private static bool _isCheckInPossible  = false;
		private static bool _isCheckOutPossible = false;

		/// <summary>
		/// Reports the flag from the last init string; for the library client it returns false
		/// while a library call is marked in progress and _debug_nodelphi is set.
		/// </summary>
		public static bool IsCheckInPossible() {
			printDebug1("LaunchSanctuary.IsCheckInPossible()="+_isCheckInPossible);
			if (clientCode == IS_DELPHI) {
				if (__isWizardLaunched && _debug_nodelphi) {
					return false;
				}
			}
			return _isCheckInPossible;
		}

		public static bool IsCheckOutPossible() {
			printDebug1("LaunchSanctuary.IsCheckOutPossible()="+_isCheckOutPossible);
			if (clientCode == IS_DELPHI) {
				if (__isWizardLaunched && _debug_nodelphi) {
					return false;
				}
			}
			return _isCheckOutPossible;
		}

		/// <summary>
		/// Unlike the two calls below, this one does not check the possible flag first. The Java
		/// client receives a UDP message; the library client gets a direct call marked as in
		/// progress.
		/// </summary>
		public static void doCheckIn() {
			initializeParameters();
			openPort();
			printDebug2("=== doCheckin started ===");
			try {
				if (clientCode == IS_JAVA) {
					sendData(CHECKIN_MESSAGE, "");
				}else if (clientCode == IS_DELPHI) {
					if (__isWizardLaunched && _debug_nodelphi) {
						return;
					}
					try {
						__isWizardLaunched = true;
						tryLoadingDll(false);
						LicenseCheckin();
					}finally {
						__isWizardLaunched = false;
					}
				}
			}catch(System.Exception) {
			}
		}

		/// <summary>
		/// Skipped unless the last init string allowed check-in.
		/// </summary>
		public static void DoCheckInFully() {
			initializeParameters();
			openPort();
			printDebug2("=== doCheckinFully started ===");
			if (!IsCheckInPossible()) {
				return;
			}
			try {
				if (clientCode == IS_JAVA) {
					sendData(CHECKFUL_MESSAGE, "");
				}else if (clientCode == IS_DELPHI) {
					if (__isWizardLaunched && _debug_nodelphi) {
						return;
					}
					try {
						__isWizardLaunched = true;
						tryLoadingDll(false);
						LicenseCheckinFully();
					}finally {
						__isWizardLaunched = false;
					}
				}
			}catch(System.Exception) {
			}
		}

		/// <summary>
		/// Skipped unless the last init string allowed check-out.
		/// </summary>
		public static void DoCheckOutBelise() {
			initializeParameters();
			openPort();
			printDebug2("=== doCheckOut started ===");
			if (!IsCheckOutPossible()) {
				return;
			}
			try {
				if (clientCode == IS_JAVA) {
					sendData(CHECKOUT_MESSAGE, "");
				}else if (clientCode == IS_DELPHI) {
					if (__isWizardLaunched && _debug_nodelphi) {
						return;
					}
					try {
						__isWizardLaunched = true;
						tryLoadingDll(false);
						LicenseCheckoutBelise();
					}finally {
						__isWizardLaunched = false;
					}
				}
			}catch(System.Exception) {
			}
		}

		/// <summary>
		/// Returns 15 ints: slot 0 holds the length, 15, and slots 12 to 14 stay 0. If a library
		/// call throws, the slots filled before it keep their values and the rest stay 0.
		/// </summary>
		public static int[] GetLicenseInfo() {
			initializeParameters();
			printDebug2("=== GetLicenseInfo started ===");
			int[] result = new int[15];
			result[0] = result.Length;
			result[1 ] = 0;//isLicenced
			result[2 ] = 0;//DaysLeft
			result[3 ] = 0;//MinutesBorrowed
			result[4 ] = 0;//usingLicenseServer
			result[5 ] = 0;//isBelise/isFlexlm
			result[6 ] = 0;//isConnected
			result[7 ] = 0;//licenseType
			result[8 ] = 0;//isNaggy
			result[9 ] = 0;//isTerm
			result[10] = 0;//isTrial
			result[11] = 0;//licenseValid
			result[12] = 0;
			result[13] = 0;
			result[14] = 0;
			try {
				if (__isWizardLaunched && _debug_nodelphi) {
					return result;
				}
				try {
					__isWizardLaunched = true;
					tryLoadingDll(false);
					if (IsLicensed()) {
						result[1] = 1;
					}
					result[2] = DaysLeft();
					result[3] = MinutesBorrowed();
					if (UsingLicenseServer()) {
						result[4]=1;
					}
					if (IsBelise()) {
						// Slot 5 is a bit set: 1 for one license kind, 2 for the other, so both
						// give 3.
						result[5] |= 1;
					}
					if (IsFlexlm()) {
						result[5] |= 2;
					}
					if (IsConnected()) {
						result[6] = 1;
					}
					result[7] = LicenseType();
					if (IsNaggy()) {
						result[8]=1;
					}
					if (IsTerm()) {
						result[9]=1;
					}
					if (IsTrial()) {
						result[10]=1;
					}
					if (isLicenseValid()) {
						result[11]=1;
					}
				}finally {
					__isWizardLaunched = false;
				}
			}catch(System.Exception) {
			}
			return result;
		}

		/// <summary>
		/// Reports the cached state only; it makes no library or network call.
		/// </summary>
		public static bool isLicenseValid() {
			printDebug1("LaunchSanctuary.isLicenseValid()="+licensed);
			return licensed;
		}

		/// <summary>
		/// Drops status text when license.infomessages is false.
		/// </summary>
		private static void setTempStatusString(string s) {
			if (!_isInfoMessages) return;
			licenseInformation(s);
		}

		/// <summary>
		/// Ignores null or empty text and makes the output pane visible before writing; IDE errors
		/// are swallowed.
		/// </summary>
		private static void licenseInformation(string s) {
			if (s == null || s.Length == 0)
				return;
			try {
				if (!Elrevia.Together.OpenAPI3.IDECore.IdeCoreAccess.IdeOutput.Visible) {
					Elrevia.Together.OpenAPI3.IDECore.IdeCoreAccess.IdeOutput.Visible = true;
				}
				Elrevia.Together.OpenAPI3.IDECore.IdeCoreAccess.IdeOutput.DefaultPane.OutputText(s, true);
			}catch(System.Exception) {
			}
		}

		/// <summary>
		/// Same output as licenseInformation, but not filtered by the info-messages setting and
		/// without the empty check.
		/// </summary>
		private static void messageBox(string msg) {
			try {
				if (!Elrevia.Together.OpenAPI3.IDECore.IdeCoreAccess.IdeOutput.Visible) {
					Elrevia.Together.OpenAPI3.IDECore.IdeCoreAccess.IdeOutput.Visible = true;
				}
				Elrevia.Together.OpenAPI3.IDECore.IdeCoreAccess.IdeOutput.DefaultPane.OutputText(msg, true);
			}catch(System.Exception) {
			}
		}

		private static string _getInstallationDirectory = null;
		/// <summary>
		/// Caches the directory with a trailing backslash. If the lookup throws or returns null,
		/// the cache stays null and the next call tries again.
		/// </summary>
		private static string getInstallationDirectory() {
			if (_getInstallationDirectory == null) {
				try {
					_getInstallationDirectory = Elrevia.Together.OpenAPI3.Config.PluginConfigAccess.
						 GetInstallationDirectory();
					if (_getInstallationDirectory != null) {
						if (!_getInstallationDirectory.EndsWith("\\"))
						   _getInstallationDirectory += "\\";
					}
				}catch (System.Exception) {
				}
			}
			return _getInstallationDirectory;
		}

		/// <summary>
		/// Prefers a copy in a folder named after the current two-letter language, for example
		/// lib\de\Sanctuary.dll, and falls back to lib\Sanctuary.dll. It also records in __debug
		/// which of the two was chosen.
		/// </summary>
		private static string getFullName(string shortName) {
			__debug = false;
			string dir = getInstallationDirectory();
			string __custLib;
			try {
				string __lang = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
				__custLib = dir+"lib\\"+__lang+"\\"+shortName;
				if (File.Exists(__custLib)) {
					__debug = true;
					return __custLib;
				}
			}catch (System.Exception) {
			}
			return dir+"lib\\"+shortName;
		}

		private static string server_lastFeature = null;
		private static Hashtable featureTable = null;
		/// <summary>
		/// Rebuilds the table only when the SKU code changes or no table exists. An unknown code
		/// such as "29" gives an empty table, so every feature reads null. A duplicate name makes
		/// Hashtable.Add throw, which leaves the table partly filled.
		/// </summary>
		private static void loadFeatures(string serverSku) {
			if (serverSku.Equals(server_lastFeature) && featureTable != null) {
				return;
			}
			if (_debug_featuretable) {
				printDebug(" ***************** FeatureTable *****************");
			}
			try {
				featureTable = new Hashtable();
				server_lastFeature = serverSku;
				for (int j=0; j<featureList.Length; j++) {
					string[][] query = featureList[j];
					int nameRowsCount = query[0].Length;
					for (int i=1; i<query.Length; i++) {
						string[] row = query[i];
						// The first row of each group lists feature names; every later row pairs a
						// SKU code with the value given to all of those names.
						if (serverSku.Equals(row[0]))
							for (int k=0; k<nameRowsCount; k++) {
								featureTable.Add(query[0][k], row[1]);
								if (_debug_featuretable) {
									printDebug("  "+query[0][k]+" -> "+row[1]);
								}
							}
					}
				}//for all rows
			}catch (System.Exception) {
				if (_debug_featuretable) {
					printDebug("!!!! EXCEPTION IN FEATURE TABLE");
				}
			}
			if (_debug_featuretable) {
				printDebug(" ************ End Of Feature Table **************");
			}
		}

		/// <summary>
		/// Returns _isLicenseEnabled; GetBooleanFeature and GetStringFeature use it to bypass the
		/// SKU checks.
		/// </summary>
		private static bool isBelise() {
			if (!_isInitialized)
				initializeParameters();
			return _isLicenseEnabled;
		}

		/// <summary>
		/// On only when the table value is exactly "true", so a missing feature or an unknown SKU
		/// code reads as off.
		/// </summary>
		internal static bool GetBooleanFeature(string featureName) {
			if (isBelise()) return true;
			string booleanExpr = GetStringFeature(featureName);
			printDebug_featuretable("LaunchSanctuary.getBooleanFeature() for "
				+featureName+" is "+booleanExpr);
			// Debug prompt with Yes, No and Cancel buttons and a question icon (35). Yes (6)
			// forces on, No (7) forces off, and Cancel falls through to the table value.
			if (_debug_featuretable_1) {
				int boolResult = Win32MessageBox(0, "Do you want to switch on(Yes) or "
					+"swith off(No) feature "+featureName
					+" for this request? Current status is "+booleanExpr,
					"Debug.featuretable.1", 35);
				if (boolResult == 6) {
					return true;
				}else if (boolResult == 7) {
					return false;
				}
			}
			if (TRUE.Equals(booleanExpr)) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns null when no SKU code is known, the name is null or the license is invalid,
		/// unless isBelise() forces the professional code. It reloads the table when the code has
		/// changed.
		/// </summary>
		internal static string GetStringFeature(string featureName) {
			printDebug_featuretable("LaunchSanctuary.getStringFeature() for "+featureName);
			string serverSku = ""+sanctuarySkuCode;
			if (isBelise()) {
				serverSku = PROFESSIONAL_SKU;
			}else if (sanctuarySkuCode < 0 || featureName == null || !isLicenseValid()) {
				if (_debug_featuretable) {
					printDebug("FeatureTable: "+featureName+"=null");
				}
				return null;
			}
			if (!serverSku.Equals(server_lastFeature) || featureTable == null) {
				loadFeatures(serverSku);
			}
			string __resultValue = (string) featureTable[featureName];
			if (_debug_featuretable) {
				printDebug("FeatureTable: "+featureName+"="+__resultValue);
			}
			return __resultValue;
		}

		/// <summary>
		/// Public entry point that calls the internal boolean lookup directly.
		/// </summary>
		public static bool test_getBooleanFeature(string feature) {
			return GetBooleanFeature(feature);
		}

		/// <summary>
		/// Each group holds a header row of feature names followed by one row per SKU code with its
		/// value; loadFeatures flattens the groups into featureTable.
		/// </summary>
		private static string[][][] featureList = new string[][][] {
			new string[][] { // 0
				new string[] {PRODUCT_TITLE},
				new string[] {FOUNDATION_SKU, FOUNDATION_TITLE},
				new string[] {PROFESSIONAL_SKU, FULL_TITLE}
			},
			new string[][] { // 1
				new string[] {PRODUCT_SKU},
				new string[] {FOUNDATION_SKU, FOUNDATION_SKU},
				new string[] {PROFESSIONAL_SKU, PROFESSIONAL_SKU}
			},
			new string[][] { // 2
				new string[] {PRODUCT_DESCRIPTION},
				new string[] {FOUNDATION_SKU, FOUNDATION},
				new string[] {PROFESSIONAL_SKU, PROFESSIONAL}
			},
			new string[][] { // 3
				new string[] {LANGUAGE_CSHARP},
				new string[] {FOUNDATION_SKU, TRUE},
				new string[] {PROFESSIONAL_SKU, TRUE}
			},
			new string[][] { // 4
				new string[] {OPEN_NONCLASS_DIAGRAM},
				new string[] {FOUNDATION_SKU, FALSE}, 
				new string[] {PROFESSIONAL_SKU, TRUE}
			},
			new string[][] { // 5
				new string[] {DIAGRAM_CLASS},
				new string[] {FOUNDATION_SKU, TRUE},
				new string[] {PROFESSIONAL_SKU, TRUE}
			},
			new string[][] { // 6
				new string[] {DIAGRAM_USECASE,DIAGRAM_INTERACTION,DIAGRAM_STATECHART,DIAGRAM_ACTIVITY,DIAGRAM_DEPLOYMENT,DIAGRAM_COMPONENT},
				new string[] {FOUNDATION_SKU, FALSE},
				new string[] {PROFESSIONAL_SKU, TRUE}
			},
			new string[][] { // 7
				new string[] {PRINT_DIAGRAM,EXPORT_AS_IMAGE_DIAGRAM},
				new string[] {FOUNDATION_SKU, FALSE},
				new string[] {PROFESSIONAL_SKU, TRUE}
			},
			new string[][] { // 8
				new string[] {HYPERLINK},
				new string[] {FOUNDATION_SKU, TRUE},
				new string[] {PROFESSIONAL_SKU, TRUE}
			},
			new string[][] { // 9
				new string[] {XMI_EXPORT, XMI_IMPORT},
				new string[] {FOUNDATION_SKU, FALSE},
				new string[] {PROFESSIONAL_SKU, TRUE}
			},
			new string[][] { // 10
				new string[] {GEN_DOC},
				new string[] {FOUNDATION_SKU, FALSE},
				new string[] {PROFESSIONAL_SKU, TRUE}
			},
			new string[][] { // 11
				new string[] {PATTERN_APPLY},
				new string[] {FOUNDATION_SKU, TRUE},
				new string[] {PROFESSIONAL_SKU, TRUE}
			},
			new string[][] { // 12
				new string[] {PATTERN_LIST},
				new string[] {FOUNDATION_SKU, "{2003-4-30-13-35-0-46-40231};{2003-4-23-18-21-27-290-10459};"},
				new string[] {PROFESSIONAL_SKU, "*"}
			},
			new string[][] { // 13
				new string[] {PATTERN_SAVE, PATTERN_MODIFY},
				new string[] {FOUNDATION_SKU, FALSE},
				new string[] {PROFESSIONAL_SKU, TRUE}
			},
			new string[][] { // 14
				new string[] {LICENSE_ENABLED},
				new string[] {FOUNDATION_SKU, TRUE},
				new string[] {PROFESSIONAL_SKU, TRUE}
			},
			new string[][] { // 15
				new string[] {LICENSE_DISABLED},
				new string[] {FOUNDATION_SKU, FALSE},
				new string[] {PROFESSIONAL_SKU, FALSE}
			},
			new string[][] { // 16
				new string[] {DISABLE_REGISTERING},
				new string[] {FOUNDATION_SKU, FALSE},
				new string[] {PROFESSIONAL_SKU, TRUE}
			},
			new string[][] { // 17
				new string[] {QA_AUDIT},
				new string[] {FOUNDATION_SKU, FALSE},
				new string[] {PROFESSIONAL_SKU, TRUE}
			},
			new string[][] { // 18
				new string[] {REFACTORINGS},
				new string[] {FOUNDATION_SKU, FALSE},
				new string[] {PROFESSIONAL_SKU, TRUE}
			},
			new string[][] { // 19
				new string[] {SEQUENCE_D_ROUNDTRIP},
				new string[] {FOUNDATION_SKU, FALSE},
				new string[] {PROFESSIONAL_SKU, TRUE}
			}
		};
	}//class
}//namespace
