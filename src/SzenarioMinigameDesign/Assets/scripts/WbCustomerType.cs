// Customer kinds; the int is the index into WbGameLogicManager.customerPath.
public enum WbCustomerType {
	Male = 0,
	Female = 1,
	Girl = 2,
	Boy = 3
}
