// Stand-in for the store package's namespace Stores (Purchaser has "using Stores;"; nothing of it is used).
namespace Stores { }
