// Stand-in for the car-controller asset's mobile buttons: it only keeps the control scheme that
// the menu chooses.
using System;

public class RCC_MobileButtons
{
    public static int mobileController;

    public static void SetMobileController(int index)
    {
        mobileController = index;
        Console.WriteLine("Mobile controller " + index);
    }
}
