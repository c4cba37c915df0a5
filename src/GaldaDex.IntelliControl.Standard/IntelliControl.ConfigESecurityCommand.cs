namespace GaldaDex.IntelliControl.Standard
{
    public class ConfigESecurityCommand
    {
        //发送命令
        public const int INT_CMD_DEBUG = 0x00;//调试命令
        public const int INT_CMD_Write_File = 0x01;//写文件
        public const int INT_CMD_Read_File = 0x02;//读文件
        public const int INT_CMD_Return_File = 0x03;//操作文件的返回值
        public const int INT_CMD_Set_Inner_Time = 4;//设置内部时间
        public const int INT_CMD_Query_Inner_Time = 5;//查询内部时间
        public const int INT_CMD_Return_Inner_Time = 6;//回复结果
        public const int INT_CMD_Query_Firmware_Version = 7; //查询固件版本命令
        public const int INT_CMD_Return_Firmware_Version = 8; //返回固件版本命令
        public const int INT_CMD_Query_Signal_Strength = 9;//开始查询信号强度
        public const int INT_CMD_Return_Signal_Strength = 10;//返回结果
        public const int INT_CMD_Set_MessageCenter = 11;
        public const int INT_CMD_Query_MessageCenter = 12;
        /// <summary>
        /// Each Return code is the reply to the Query or Set code just before it.
        /// </summary>
        public const int INT_CMD_Return_MessageCenter = 0x0D;//回复结果
        /// <summary>
        /// 0xFF is the general reply carrying the outcome of a command.
        /// </summary>
        public const int INT_CMD_Return_Answer = 0xFF;//返回处理结果


        //调试命令
        public const int INT_CMD1_SYSTEM_DEBUG = 0;
        public const int INT_CMD1_AT_DEBUG = 1;


        //系统命令
        public const int INT_CMD2_AT_STRING = 0;
        public const int INT_CMD2_AT_READ_SMS = 1;
        public const int INT_CMD2_AT_QUERY_FREQ_LOCK_STATE = 2;//查询频率锁定状态
        public const int INT_CMD2_AT_SET_FREQ_LOCK_AUTO = 3;
        public const int INT_CMD2_AT_QUERY_CURRENT_AREA = 4;//查询当前小区信息
        public const int INT_CMD2_AT_QUERY_NEARBY_AREA = 5;//查询临近小区信息
        /// <summary>
        /// This shares value 0 with INT_CMD2_AT_STRING. Which meaning applies depends on the debug
        /// command chosen with the CMD1 codes.
        /// </summary>
        public const int INT_CMD2_SYSTEM_DEBUG_RESTART = 0;//系统调试的特定值


        /// <summary>
        /// The modem expects every AT string to end with CRLF.
        /// </summary>
        public const string STR_AT_READ_SMS = "AT+CMGR=1\r\n";
        public const string STR_AT_QUERY_FREQ_LOCK_STATE = "AT^FREQLOCK? \r\n";
        /// <summary>
        /// {0} must be filled with string.Format before sending. This sets a fixed lock, while the
        /// auto string below clears it.
        /// </summary>
        public const string STR_AT_SET_FREQ_LOCK_POINT = "AT^FREQLOCK=1,{0}\r\n";
        public const string STR_AT_SET_FREQ_LOCK_AUTO = "AT^FREQLOCK=0\r\n";
        public const string STR_AT_QUERY_CURRENT_AREA = "AT^MONI\r\n";
        public const string STR_AT_QUERY_NEARBY_AREA = "AT^MONP\r\n";
    }
}
