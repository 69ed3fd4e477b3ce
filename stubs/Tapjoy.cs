// Stand-in for the Tapjoy SDK: AdsCaller and TapjoyPersistentObject import its namespace and call nothing in it.
namespace Tapjoy { }
