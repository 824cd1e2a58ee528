using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

using DeployLX.Licensing.v5;

using KQC.Licensing;


namespace QBImportTable
{
    /// <summary>
    /// <para>Referência livre para acesso e controle à instância UNICA da classe LicenseManager somente para este projeto</para>
    /// Singleton implementation
    /// </summary>
    public sealed partial class QLicenseManager
    {
        #region Fields
        public delegate void LicenseDeletedEventHandler(object sender, System.EventArgs e);
        /// <summary>
        /// Handler para métodos delegados assinados com os parâmetros da delegate LicenseDeletedEventHandler(object, EventArgs)
        /// irá lidar com os eventos para chamar os métodos de seus objetos de modo que as funções que precisamem disso podem ser adicionadas durante o tempo de execução
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private LicenseDeletedEventHandler LicenseDeletedEvent;
        /// <summary>
        /// Junta todos os métodos delegados a uma delegate
        /// </summary>
        public event LicenseDeletedEventHandler LicenseDeleted
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                // Lock-free subscription. Combine builds a new delegate, and CompareExchange
                // stores it only if the field still holds the value read. If another thread
                // changed it first, the loop retries with the newer value, so concurrent
                // subscribers never overwrite each other.
                LicenseDeletedEventHandler current = LicenseDeletedEvent;
                LicenseDeletedEventHandler original;
                do
                {
                    original = current;
                    LicenseDeletedEventHandler combined = (LicenseDeletedEventHandler)Delegate.Combine(original, value);
                    current = Interlocked.CompareExchange(ref LicenseDeletedEvent, combined, original);
                }
                while (current != original);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                // Same retry loop for removal. Removing a handler that was never added leaves the
                // list unchanged.
                LicenseDeletedEventHandler current = LicenseDeletedEvent;
                LicenseDeletedEventHandler original;
                do
                {
                    original = current;
                    LicenseDeletedEventHandler reduced = (LicenseDeletedEventHandler)Delegate.Remove(original, value);
                    current = Interlocked.CompareExchange(ref LicenseDeletedEvent, reduced, original);
                }
                while (current != original);
            }
        }


        // Singleton
        private static readonly QLicenseManager _QLicenseManager = new QLicenseManager();
        
        /// <summary>
        /// Variável que aponta se foi realizada a chamada ao método Initialize
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _isInitialized;

        /// <summary>
        /// Variável interna que contém todos os dados da licença (DeployLX)
        /// </summary>
        private SecureLicense _SecureLicense;

        /// <summary>
        /// True only after a trial registration has completed.
        /// </summary>
        private bool isRegistred;

        /// <summary>
        /// Indica se há licença válida
        /// </summary>
        private bool isValid;


        /// <summary>
        /// Data de expiração da licença
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _licenseExpirationDate;

        /// <summary>
        /// When false, the expiration date is not enforced by ValidateLicense.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _isExpirationDateValid;
        #endregion //Fields

        #region Public Properties
        /// <summary>
        /// Always returns the one instance created with the type.
        /// </summary>
        public static QLicenseManager GetInstance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _QLicenseManager; }
        }

        /// <summary>
        /// <para>Getter para _isInitialized e que representa o estado de inicialização da instância de licença</para>
        /// </summary>
        public bool IsInitialized
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _isInitialized;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                _isInitialized = value;
            }
        }

        /// <summary>
        /// Indica se há licença válida para esta aplicação
        /// </summary>
        public bool IsActivated
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return IsLicenseActivated(); }
        }

        /// <summary>
        /// Chave serial da licença
        /// </summary>
        public string LicenseKey
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // A local copy keeps the null check and the read on the same reference.
                SecureLicense _licenseKey = _SecureLicense;
                string result;
                if (_licenseKey == null)
                {
                    result = null;
                }
                else
                {
                    result = _licenseKey.SerialNumber;
                }
                return result;
            }
        }

        /// <summary>
        /// Getter para _licenseExpirationDate, data de expiração da licença
        /// </summary>
        public DateTime LicenseExpirationDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _licenseExpirationDate; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { _licenseExpirationDate = value; }
        }

        /// <summary>
        /// Getter para _isExpirationDateValid, indica se a data de expiração da chave atual é válida
        /// </summary>
        public bool IsLicenseExpirationDateValid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isExpirationDateValid; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { _isExpirationDateValid = value; }
        } 
        #endregion //Public Properties

        #region QLicenseManager
        /// <summary>
        /// Construtor
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private QLicenseManager()
        {
            this.isRegistred = false;
            // Runs once, when the single static instance is created. The licence itself is not
            // validated until Initialize is called.
            InitializeInstance(this);
        }
        #endregion //QLicenseManager

        #region Inicializador
        /// <summary>
        /// Método de inicialização da licença
        /// </summary>
        /// <param name="isService">Indica se está sendo utilizada em um serviço, não mostrando as telas</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Initialize(bool isService = false)
        {
            // The validation result is discarded here; callers read IsActivated afterwards.
            ValidateLicense(isService);
        }

        /// <summary>
        /// Valida a licença, tratando o registro de avaliação e chaves expiradas ou não ativadas
        /// </summary>
        /// <param name="isService">Indica se está sendo utilizada em um serviço, não mostrando as telas</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ValidateLicense(bool isService)
        {
            try
            {
                LicenseValidationRequestInfo requestInfo = (LicenseValidationRequestInfo)KQC.Licensing.Requests.GetLicenseRequestInfo(GetLocalizedString(320), (byte[])QSales.Lic.Properties.Resources.GetResourceBytes());
                // In service mode validation must not open forms.
                if (isService)
                    requestInfo.DontShowForms = true;
                _SecureLicense = SecureLicenseManager.Validate(this, typeof(QLicenseManager), requestInfo);

                SerialInfoData serialInfo = null;
                // Expiry data is read on every validation, before the trial check, so the
                // expiration properties always describe the key that Validate returned.
                serialInfo = (SerialInfoData)KQC.Licensing.SerialInfo.GetSerialInfo(_SecureLicense.SerialNumber);
                LicenseExpirationDate = serialInfo.ExpirationDate;
                IsLicenseExpirationDateValid = serialInfo.IsExpirationDateValid;

                if (_SecureLicense.IsTrial)
                {
                    TrialRegistration registration = new TrialRegistration(_SecureLicense);
                    RegResult regResult = (RegResult)registration.GetTrialRegistrationStatus();
                    if (regResult.IsTrialFormCancelled)
                    {
                        isRegistred = false;
                    }
                    else if (!regResult.IsCompleted)
                    {
                        // Status is queried a second time when the first result is neither
                        // cancelled nor completed. isRegistred always ends equal to IsCompleted of
                        // the last result.
                        regResult = (RegResult)registration.GetTrialRegistrationStatus();
                    }
                    isRegistred = regResult.IsCompleted;
                }
                else if (!_SecureLicense.IsActivated || serialInfo != null && (serialInfo.IsExpirationDateValid && serialInfo.ExpirationDate < DateTime.Now.Date))
                {
                    _SecureLicense.ClearSerialNumbersAndActivationData(true);
                    MessageBox.Show(GetLocalizedString(348) + _SecureLicense.LicenseKey + GetLocalizedString(378), "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return ValidateLicense(isService);
                }
                // A trial counts only once its registration is completed. A full key counts only
                // while activated.
                return _SecureLicense.IsActivated || isRegistred;
            }
            catch (NoLicenseException)
            {
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return false;
            }
        }
        #endregion //Inicializador

        #region RefreshExpiryDate
        /// <summary>
        /// Atualiza a data de expiração a partir da chave serial atual
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RefreshExpiryDate()
        {
            // All failures are swallowed, including a null _SecureLicense before Initialize. The
            // expiration properties then keep their previous values.
            try
            {
                SerialInfoData serialInfo = null;
                serialInfo = (SerialInfoData)KQC.Licensing.SerialInfo.GetSerialInfo(_SecureLicense.SerialNumber);
                LicenseExpirationDate = serialInfo.ExpirationDate;
                IsLicenseExpirationDateValid = serialInfo.IsExpirationDateValid;
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region ShowNoLicenseMessage
        /// <summary>
        /// Mostra a mensagem da exceção de licença sem os registros de validação
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowNoLicenseMessage(NoLicenseException exception)
        {
            // Removes the validation records and one localized text from the exception text,
            // leaving a shorter message.
            string records = exception.ValidationRecords.ToString();
            string message = exception.ToString().Replace(records, string.Empty).Replace(GetLocalizedString(510), string.Empty).Trim();
            MessageBox.Show(message, "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
        #endregion

        #region Deactivate
        /// <summary>
        /// Desativa a licença e dispara o evento LicenseDeleted
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Unregister()
        {
            bool x = false;

            if (_SecureLicense != null)
            {
                // Deactivation is attempted only when a licence has been loaded. The event fires
                // only if it reports success.
                x = SecureLicenseManager.Deactivate(_SecureLicense, this, typeof(QLicenseManager), null);
            }

            if (x)
            {
                // Listeners receive null as EventArgs.
                OnLicenseDeleted(null);
            }
        }
        #endregion

        #region OnLicenseDeleted
        /// <summary>
        /// Métodos que serão executados quando a licença for apagada
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnLicenseDeleted(EventArgs e)
        {
            // With no listeners the event is simply not raised.
            bool flag = (LicenseDeletedEvent != null);
            if (!flag)
            {
                return;
            }
            LicenseDeletedEvent(this, e);
        }
        #endregion
        #region IsLicenseActivated
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsLicenseActivated()
        {
            bool result;
            // Once a licence object exists, only its activation state is used here, and trial
            // registration is ignored. Before that, the trial flag decides.
            if (_SecureLicense != null)
                result = _SecureLicense.IsActivated;
            else
                result = isRegistred;
            return result;
        } 
        #endregion

        #region Funções das Strings
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetLocalizedString(int index)
        {
            return (string)StringTable.GetString(index);
        }
        #endregion //Funções das Strings
    }
} 
