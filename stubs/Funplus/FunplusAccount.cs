// Stand-in for Funplus.FunplusAccount (the publisher's sign-in SDK): a sign-in of any kind (express, Google, Facebook,
// e-mail) gives a session of that kind for this device (an id made from this machine, a fresh key), and so does a bind;
// a log-out signs in again as the SDK's sign-in window does once closed; the user center is a list of choices (sign in
// with or bind Google, Facebook, e-mail; close) that ChooseInUserCenter presses, each with the SDK's callbacks.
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

		// the user center's choices: sign in with, then bind, each of UserCenterKinds in its order; then close
		private static readonly string[] UserCenterChoices = { "Sign in with Google", "Sign in with Facebook", "Sign in with e-mail", "Bind Google", "Bind Facebook", "Bind e-mail", "Close" };

		private static readonly FunplusAccountType[] UserCenterKinds = { FunplusAccountType.FPAccountTypeGooglePlus, FunplusAccountType.FPAccountTypeFacebook, FunplusAccountType.FPAccountTypeEmail };

		private bool _userCenterShown;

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
		/// A login of any kind succeeds with the device's id and a new session key.
		/// </summary>
		public void Login(FunplusAccountType type)
		{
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
			SignInAgain(FunplusAccountType.FPAccountTypeExpress);
		}

		/// <summary>
		/// The session ends and the user center (if shown) closes, each with its callback, then a login of that kind.
		/// </summary>
		private void SignInAgain(FunplusAccountType type)
		{
			_session = null;
			_userCenterShown = false;
			if (_delegate != null)
			{
				_delegate.OnLogout();
				_delegate.OnCloseUserCenter();
			}
			Login(type);
		}

		/// <summary>
		/// The account of that kind is bound to this device's id: the session becomes one of that kind.
		/// </summary>
		public void BindAccount(FunplusAccountType type)
		{
			_session = new FunplusSession(DeviceFpid(), Guid.NewGuid().ToString("N"), type);
			if (_delegate != null)
			{
				_delegate.OnBindAccountSuccess(_session);
			}
		}

		/// <summary>
		/// Shows the user center: its choices are logged, and ChooseInUserCenter presses one.
		/// </summary>
		public void ShowUserCenter()
		{
			_userCenterShown = true;
			UnityEngine.Debug.Log("FunplusAccount.ShowUserCenter: signed in with " + (_session == null ? "nothing" : _session.GetAccountType().ToString())
				+ "; choices: " + string.Join(", ", UserCenterChoices));
		}

		/// <summary>
		/// Presses a choice of the shown user center by its name: "Sign in with <kind>" closes it and signs in with that
		/// kind, "Bind <kind>" binds that kind (the center stays), "Close" closes it.
		/// </summary>
		public void ChooseInUserCenter(string choice)
		{
			if (!_userCenterShown)
			{
				UnityEngine.Debug.Log("FunplusAccount.ChooseInUserCenter: the user center is not shown");
				return;
			}
			int i = Array.IndexOf(UserCenterChoices, choice);
			if (i < 0)
			{
				UnityEngine.Debug.Log("FunplusAccount.ChooseInUserCenter: no choice '" + choice + "'");
			}
			else if (i < UserCenterKinds.Length)
			{
				SignInAgain(UserCenterKinds[i]);
			}
			else if (i < 2 * UserCenterKinds.Length)
			{
				BindAccount(UserCenterKinds[i - UserCenterKinds.Length]);
			}
			else
			{
				_userCenterShown = false;
				if (_delegate != null)
				{
					_delegate.OnCloseUserCenter();
				}
			}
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
