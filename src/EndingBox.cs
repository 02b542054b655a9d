/*
 * Result carrier for the service methods: OK builds a success and Show a failure, each keeping an
 * optional message as text.
 */
namespace PlusService
{
    /// <summary>
    /// 当方法执行成功后返回的成功实体类
    /// 包括各种信息
    /// </summary>
    public class EndingBox
    {
        public bool Success { get; set; }
        public string Msg { get; set; }
        /// <summary>
        /// 成功的返回方法
        /// </summary>
        /// <returns></returns>
        public static EndingBox OK(object msg = null)
        {
            EndingBox returnSuccess = new EndingBox();

            returnSuccess.Success = true;

            // A null msg leaves Msg null rather than empty; any other object goes through
            // ToString, so OK(5) gives Msg "5" and Show(ex) keeps the exception's full text.
            if (msg != null)
            {
                returnSuccess.Msg = msg.ToString();
            }
            return returnSuccess;
        }

        public static EndingBox Show(object msg = null)
        {
            EndingBox exEndingBox = new EndingBox();
            exEndingBox.Success = false;

            if (msg != null)
            {
                exEndingBox.Msg = msg.ToString();
            }

            return exEndingBox;
        }
    }
}
