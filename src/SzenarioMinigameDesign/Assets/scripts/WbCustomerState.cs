// States of a customer; GoIn is the default (0) a new customer starts with.
public enum WbCustomerState {
	GoIn = 0,
	GoOut,
	Wait,
	Idle,
	Beam,
	WaitForSomething
}
