/*
 * Holds one user's account record as serializable fields behind plain get/set properties, with no
 * validation or logic. Only the constructor sets the ID and name; every other value keeps its type
 * default (null, 0 or DateTime.MinValue) until a caller assigns it.
 */
using System;

namespace LANREZO.BusinessLayer.BusinessObjects
{
    /// <summary>
    /// With [Serializable], runtime serialization writes every private field, including the hash
    /// and salt strings.
    /// </summary>
    [Serializable]
    public class ZaldanoUser : ZaldanoBase
    {
        private string _userName;
        private string _userDisplayName;
        /// <summary>
        /// Stored exactly as assigned; nothing here computes the hash or checks it against Salt.
        /// </summary>
        private string _passwordHash;
        private int _userID;
        private int _siteID;
        private string _salt;
        /// <summary>
        /// An int rather than a bool, so any number is accepted and no meaning is enforced here.
        /// </summary>
        private int _isInternal;
        private string _email;
        private int _status;
        private DateTime _creationDate;
        /// <summary>
        /// Unset dates stay DateTime.MinValue, and nothing checks that ValidFrom comes before
        /// ValidTo.
        /// </summary>
        private DateTime _validFrom;
        private DateTime _validTo;
        private string _activationKey;

        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        public string UserDisplayName
        {
            get { return _userDisplayName; }
            set { _userDisplayName = value; }
        }

        public string PasswordHash
        {
            get { return _passwordHash; }
            set { _passwordHash = value; }
        }

        public int UserID
        {
            get { return _userID; }
            set { _userID = value; }
        }

        public int SiteId
        {
            get { return _siteID; }
            set { _siteID = value; }
        }

        public string Salt
        {
            get { return _salt; }
            set { _salt = value; }
        }

        public int IsInternal
        {
            get { return _isInternal; }
            set { _isInternal = value; }
        }

        public string Email
        {
            get { return _email; }
            set { _email = value; }
        }

        public int Status
        {
            get { return _status; }
            set { _status = value; }
        }

        public DateTime CreationDate
        {
            get { return _creationDate; }
            set { _creationDate = value; }
        }

        public DateTime ValidFrom
        {
            get { return _validFrom; }
            set { _validFrom = value; }
        }

        public DateTime ValidTo
        {
            get { return _validTo; }
            set { _validTo = value; }
        }

        public string ActivationKey
        {
            get { return _activationKey; }
            set { _activationKey = value; }
        }

        /// <summary>
        /// This is the only constructor, so serializers that need a parameterless constructor
        /// cannot create the object.
        /// </summary>
        public ZaldanoUser(int userID, string userName)
        {
            _userID = userID;
            _userName = userName;
        }
    }
}
