// Stand-ins for the namespaces of the Standard Assets car, the Google Analytics plugin and an ad
// SDK: the scripts name them in a using and use nothing from them.
namespace UnityStandardAssets.Vehicles.Car
{
}

namespace swaas.unity.googleanalytics
{
}

namespace cn.sirius.nga
{
}
