using System;

namespace Dalritor.Ldap
{
    /// <summary>
    /// One relative name of a distinguished name. Parent holds the rest of the name and Child links
    /// back. For "CN=name, OU=unit, DC=example" this node is CN/name, its Parent is OU/unit, then
    /// DC/example.
    /// </summary>
    public class DN
    {
        /// <summary>
        /// The key name, for example CN in CN=name
        /// </summary>
        string key_;
        public string Key
        {
            get { return key_; }
        }

        /// <summary>
        /// The value name, for example name in CN=name
        /// </summary>
        string value_;
        public string Value
        {
            get{ return value_; }
        }

        DN parent_;
        public DN Parent
        {
            get { return parent_; }
        }

        DN child_;
        public DN Child
        {
            get { return child_; }
        }

        /// <summary>
        /// Initializes a new instance of the DN class.
        /// </summary>
        /// <param name="distinguishedName">a Distinguished Name</param>
        public DN(string distinguishedName)
        {
            Parse(distinguishedName);
        }

        /// <summary>
        /// Locate the first occurance of a relative distinguished name with key as name for <paramref name="key"/>
        /// </summary>
        /// <param name="key">the name of the relative distinguished name</param>
        /// <returns>A DN that has <paramref name="key"/> as it's Key value, or null</returns>
        public DN Find(string key)
        {
            // Keys are stored upper-case, so matching is case-insensitive. Only this node and its
            // parents are searched, never children.
            key = key.ToUpper();

            // first check cuurent dn
            if(key_==key)
                return this;

            // now move up
            DN parent = parent_;
            while(parent!=null)
            {
                if(parent.key_==key)
                    return parent;

                parent = parent.parent_;
            }

            return null;
        }

        /// <summary>
        /// Parsed the distinguished name and creates 
        /// the key, value and parent
        /// </summary>
        /// <param name="distinguishedName"></param>
        private void Parse(string distinguishedName)
        {
            // parse the key
            key_="";
            for(int i=0; i<distinguishedName.Length; ++i)
            {
                char curr = distinguishedName[i];
                // Only letters and digits reach the key, upper-cased, so " cn =x" gives key "CN"
                // and value "x".
                if(Char.IsLetterOrDigit(curr))
                    key_ += Char.ToUpper(curr);
                else if(curr=='=')
                {
                    distinguishedName = distinguishedName.Substring(i+1);
                    break;
                }
            }

            // parse the value
            value_ = "";
            for(int i=0; i<distinguishedName.Length; ++i)
            {
                char curr = distinguishedName[i];
                if(curr==',')
                {
                    distinguishedName = distinguishedName.Substring(i+1);
                    
                    // No more parent
                    if(distinguishedName.Length<=0) break;
                    
                    parent_ = new DN(distinguishedName);
                    parent_.child_ = this;
                    break;
                }
                value_ += curr;
            }

            // Trimmed so the space after each comma does not stay in the value.
            value_ = value_.Trim();
        }


        /// <summary>
        /// Returns a DN in a string in the following format:
        /// CN=name, OU=unit, DC=example, DC=local
        /// </summary>
        /// <returns>a string</returns>
        public override string ToString()
        {
            // Always prints ", " between parts with upper-case keys, so "cn=a,ou=b" becomes "CN=a,
            // OU=b".
            if(parent_!=null)
                return string.Format("{0}={1}, {2}", key_, value_, parent_);
            return key_+"="+value_;
        }
    }
}
