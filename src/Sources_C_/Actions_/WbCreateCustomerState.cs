// Steps of WbActCreateCustomer; StartLoading is the default (0).
public enum WbCreateCustomerState
{
    StartLoading = 0,
    LoadCustomer,
    CustomerLoaded,
    WaitForCustomer
}
