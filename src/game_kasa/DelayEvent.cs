/*
 * Holds one delayed event's six values: an id, a line, a wait, an hour, a rideChara index and a
 * string argument. It writes them to a stream or reads them back in one fixed order, five ints and
 * then a string. Serialize and Deserialize must list the fields in the same order, or every later
 * value is read into the wrong field.
 */
using data_kasa;

using java.io;

using kairo.unity.util;

namespace game_kasa
{
    using InputStream = java.io.InputStream;
    using OutputStream = java.io.OutputStream;


    public class DelayEvent
    {
        /// <summary>
        /// The default sets delayId_, hour_ and rideChara_ to -1 and the other two ints to 0, so a
        /// default instance differs from one built with six zeros.
        /// </summary>
        public DelayEvent()
        {
            delayId_ = -1;
            line_ = 0;
            wait_ = 0;
            hour_ = -1;
            rideChara_ = -1;
            arg_ = string.Empty;
        }

        public DelayEvent(int delayId, int line, int wait, int hour, int rideChara, string arg)
        {
            delayId_ = delayId;
            line_ = line;
            wait_ = wait;
            hour_ = hour;
            rideChara_ = rideChara;
            arg_ = arg;
        }

        public void Serialize(OutputStream os)
        {
            StreamUtil.WriteInt(os, delayId_);

            StreamUtil.WriteInt(os, line_);
            StreamUtil.WriteInt(os, wait_);

            StreamUtil.WriteInt(os, hour_);
            StreamUtil.WriteInt(os, rideChara_);
            // A null arg_ is written as an empty string, so after a round trip the field comes
            // back empty rather than null.
            StreamUtil.WriteString(os, arg_ == null ? string.Empty : arg_);
        }

        /// <summary>
        /// The fields are overwritten in place, in the order Serialize wrote them.
        /// </summary>
        public void Deserialize(InputStream stream)
        {
            delayId_ = StreamUtil.ReadInt(stream);

            line_ = StreamUtil.ReadInt(stream);
            wait_ = StreamUtil.ReadInt(stream);

            hour_ = StreamUtil.ReadInt(stream);
            rideChara_ = StreamUtil.ReadInt(stream);
            arg_ = StreamUtil.ReadString(stream);
        }


        public int delayId_;

        public int line_;

        public int wait_;

        public int hour_;

        public int rideChara_;

        public string arg_;
    }
}
