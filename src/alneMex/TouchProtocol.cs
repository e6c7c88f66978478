namespace alneMex
{
    /// <summary>
    /// Modules and modes of the touch calibration commands, as (module, mode) bytes. They agree
    /// with the codes that frmMain sends for the same actions: reset is E0/10 and forced
    /// calibration E0/15; the calibration state is the main board's "Calibration Mode" (F0/A2).
    /// </summary>
    public enum MODULE_ID_LIST
    {
        MODULE_COMMAND = 0xF0,
        MODULE_SYSTEM = 0xE0,
    }

    /// <summary>
    /// The poll GET_CALIBRATION is answered under the same mode, so the reply is the
    /// EV_CALIBRATION event.
    /// </summary>
    public enum DATA_TOUCH
    {
        EV_CALIBRATION = 0xA2,
        GET_CALIBRATION = 0xA2,
    }

    public enum DATA_SYSTEM
    {
        SET_CALIBRATION = 0x15,
        SET_SYSTEM_RESET = 0x10,
        EV_SYSTEM_RESET = 0x10,
    }
}
