/*
 * Wraps a purchase result code and one string, which the constructor stores as the receipt on
 * success or as the error otherwise, so the other stays null.
 */
using UnityEngine;

public class WP8PurchseResponce {
	private WP8PurchaseCodes _code;
	private string _error;
	private string _receipt;

	public string productId;


	//--------------------------------------
	// INITIALIZE
	//--------------------------------------


	public WP8PurchseResponce(WP8PurchaseCodes c, string val) {
		_code = c;
		// IsSuccses reads _code, so it must be set first.
		if(IsSuccses) {
			_receipt = val;
		} else {
			_error = val;
		}
	}


	//--------------------------------------
	// GET / SET
	//--------------------------------------
	
	public bool IsSuccses {
		get {
			if(_code == WP8PurchaseCodes.Success) {
				return true;
			}
			return false;
		}
	}

	public string receipt {
		get {
			return _receipt;
		}
	}

	public string error {
		get {
			return _error;
		}
	}


}
