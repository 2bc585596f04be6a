/*
 * Exposes a token string on EpOnlineData, passing each assignment to the inherited SetProperty
 * along with the property's name.
 */
using Gardavik.Framework.Model;

namespace Gardavik.EnergyLabelRegistration.Model.General
{
    public partial class EpOnlineData : DomainObject
    {
        public virtual string JwtToken
        {
            get { return _jwtToken; }
            set { SetProperty(ref _jwtToken, value, "JwtToken"); }
        }
    }
}
