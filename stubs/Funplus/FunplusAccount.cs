// Stand-in for Funplus.FunplusAccount (the publisher's sign-in SDK): an express sign-in gives a session for this device
// (an id made from this machine, a fresh key); a log-out signs in again as the SDK's sign-in window does once closed;
// binding other accounts and the user center are not available.
using System;
using System.Security.Cryptography;
using System.Text;

namespace Funplus
{
	public class FunplusAccount
	{
		public interface IDelegate
		{
			void OnOpenSession(bool isLoggedIn);

			void OnLoginSuccess(FunplusSession session);

			void OnLoginError(FunplusError error);

			void OnLogout();

			void OnBindAccountSuccess(FunplusSession session);

			void OnBindAccountError(FunplusError error);

			void OnCloseUserCenter();

			void OnResetPasswordSuccess(string fpid);

			void OnResetPasswordError(FunplusError error);

			void OnUnbindAccountSuccess(FunplusSession session);

			void OnUnbindAccountError(FunplusError error);
		}

		private static readonly FunplusAccount _instance = new FunplusAccount();

		private IDelegate _delegate;

		private FunplusSession _session;

		public static FunplusAccount Instance
		{
			get { return _instance; }
		}

		public static FunplusAccount GetInstance()
		{
			return _instance;
		}

		public FunplusAccount SetDelegate(IDelegate accountDelegate)
		{
			_delegate = accountDelegate;
			return this;
		}

		public bool IsUserLoggedIn()
		{
			return _session != null;
		}

		public FunplusSession GetSession()
		{
			return _session;
		}

		/// <summary>
		/// Tells the delegate whether a session is open in this process; none is kept between runs.
		/// </summary>
		public void OpenSession()
		{
			if (_delegate != null)
			{
				_delegate.OnOpenSession(IsUserLoggedIn());
			}
		}

		public void Login()
		{
			Login(FunplusAccountType.FPAccountTypeExpress);
		}

		/// <summary>
		/// An express login succeeds with the device's id and a new session key; the social and email kinds are not available.
		/// </summary>
		public void Login(FunplusAccountType type)
		{
			if (type != FunplusAccountType.FPAccountTypeExpress)
			{
				if (_delegate != null)
				{
					_delegate.OnLoginError(new FunplusError(FunplusError.NotAvailable, "login with " + type + " is not available"));
				}
				return;
			}
			_session = new FunplusSession(DeviceFpid(), Guid.NewGuid().ToString("N"), type);
			if (_delegate != null)
			{
				_delegate.OnLoginSuccess(_session);
			}
		}

		/// <summary>
		/// Ends the session, then does what the SDK's sign-in window does after a log-out: it closes with
		/// the player signed in again (express), each step with its callback.
		/// </summary>
		public void Logout()
		{
			_session = null;
			if (_delegate != null)
			{
				_delegate.OnLogout();
				_delegate.OnCloseUserCenter();
			}
			Login(FunplusAccountType.FPAccountTypeExpress);
		}

		public void BindAccount(FunplusAccountType type)
		{
			if (_delegate != null)
			{
				_delegate.OnBindAccountError(new FunplusError(FunplusError.NotAvailable, "binding " + type + " is not available"));
			}
		}

		/// <summary>
		/// There is no user center to show, so nothing opens and nothing closes.
		/// </summary>
		public void ShowUserCenter()
		{
			UnityEngine.Debug.Log("FunplusAccount.ShowUserCenter: the user center is not available");
		}

		/// <summary>
		/// The same id on every run on this machine: a hash of the machine and user names.
		/// </summary>
		private static string DeviceFpid()
		{
			byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
			return Convert.ToHexString(hash, 0, 8).ToLowerInvariant();
		}
	}
}
