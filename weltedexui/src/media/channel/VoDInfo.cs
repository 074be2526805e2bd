/*
 * Holds the metadata of one recorded video: camera, source address and port, file, codecs,
 * bandwidths, frame rate, image size and timing. Each value sits in its own getter/setter pair and
 * is stored exactly as given, with no checks. The only logic turns second counts into "HH:MM:SS"
 * text through durationToString. The start, stop and duration text methods all go through it, so
 * recordingStartTime is read as seconds while duration is held in milliseconds.
 */
using System;

namespace weltedex.ui.media.channel
{
    /*
         * Record information class
         */
    public class VoDInfo
    {
        /// <summary>
        /// These date parts are set one by one and stay 0 until set. Nothing here derives them from
        /// recordingDate or from the start time.
        /// </summary>
        private int recordingStartYear;
        private int recordingStartMonth;
        private int recordingStartDay;
        private string guid = "";

        // some data
        private string camera = "";
        private string recordingDate = "";
        private long recordingStartTime = 0;
        /// <summary>
        /// Backs the "Exact" accessors and is kept apart from recordingStartTime. None of the text
        /// methods read it.
        /// </summary>
        private long recordingStartTimeDate = 0;
        private string ip = "";
        private int port = 0;
        private string filePath = "";
        private int fileLength = 0;
        private string codecAudio = "";
        private string codecVideo = "";
        private int bandwidthVideo = 0;
        private int bandwidthAudio = 0;
        private int fpsVideo = 0;
        private long duration = 0; // msec
        private int imageWidth = 0;
        private int imageHeight = 0;
        private bool recordRunning = false;

        /// <summary>
        /// Leaves every string field as "" and every number or flag at 0 or false until a setter is
        /// called.
        /// </summary>
        public VoDInfo()
        {
        }

        public void setCamera(string camera)
        {
            this.camera = camera;
        }

        public string getCamera()
        {
            return camera;
        }

        public void setRecordingStartDate(string date)
        {
            this.recordingDate = date;
        }

        public string getRecordingStartDate()
        {
            return recordingDate;
        }

        public void setRecordingStartTime(long time)
        {
            this.recordingStartTime = time;
        }

        public long getRecordingStartTime()
        {
            return recordingStartTime;
        }

        public void setIP(string ip)
        {
            this.ip = ip;
        }

        public string getIP()
        {
            return ip;
        }

        public void setPort(int port)
        {
            this.port = port;
        }

        public int getPort()
        {
            return port;
        }

        public void setFilePath(string path)
        {
            this.filePath = path;
        }

        public string getFilePath()
        {
            return filePath;
        }

        public void setFileLength(int len)
        {
            this.fileLength = len;
        }

        public int getFileLength()
        {
            return fileLength;
        }

        public void setCodecAudio(string codec)
        {
            this.codecAudio = codec;
        }

        public string getCodecAudio()
        {
            return codecAudio;
        }

        public void setCodecVideo(string codec)
        {
            this.codecVideo = codec;
        }

        public string getCodecVideo()
        {
            return codecVideo;
        }

        public void setBandwidthVideo(int bandwidth)
        {
            this.bandwidthVideo = bandwidth;
        }

        public int getBandwidthVideo()
        {
            return bandwidthVideo;
        }

        public void setBandwidthAudio(int bandwidth)
        {
            this.bandwidthAudio = bandwidth;
        }

        public int getBandwidthAudio()
        {
            return bandwidthAudio;
        }

        public void setFpsVideo(int fps)
        {
            this.fpsVideo = fps;
        }

        public int getFpsVideo()
        {
            return fpsVideo;
        }

        public void setDuration(long duration)
        { // msec
            this.duration = duration;
        }

        public long getDuration()
        { // msec
            return duration;
        }

        public void setImageWidth(int width)
        {
            this.imageWidth = width;
        }

        public int getImageWidth()
        {
            return imageWidth;
        }

        public void setImageHeight(int height)
        {
            this.imageHeight = height;
        }

        public int getImageHeight()
        {
            return imageHeight;
        }

        /// <summary>
        /// Stop time is the start seconds plus the whole seconds of duration. For example, start
        /// 3600 and duration 90500 ms give 3600 + 90 = 3690, shown as "01:01:30".
        /// </summary>
        public string getRecordingStopTimeText()
        {
            // With no duration recorded, this returns "00:00:00" rather than the start time.
            if (duration == 0)
                return durationToString(0);

            return durationToString(recordingStartTime + duration / 1000);
        }

        public string getRecordingStartTimeText()
        {
            return durationToString(recordingStartTime);
        }

        /// <summary>
        /// Reads its argument as whole seconds, not milliseconds. For example, 3725 gives 1 hour
        /// with 125 left, then 2 minutes with 5 left, so "01:02:05". Hours never wrap at 24, so
        /// 90000 gives "25:00:00", and 100 hours or more print three digits.
        /// </summary>
        public string durationToString(long duration)
        {
            // Any negative input gives zero time instead of a string with minus signs.
            if (duration < 0) return "00:00:00";

            long duration_sec;
            long hour;
            long min;
            long sec;

            duration_sec = duration;

            hour = duration_sec / 3600;
            duration_sec %= 3600;

            min = duration_sec / 60;
            duration_sec %= 60;

            sec = duration_sec;

            string str = "";

            // Each part below 10 gets a leading "0" so that it shows two digits.
            if (hour < 10)
                str = "0" + hour + ":";
            else
                str = hour + ":";

            if (min < 10)
                str += "0" + min + ":";
            else
                str += min + ":";

            if (sec < 10)
                str += "0" + sec;
            else
                str += sec;

            return str;
        }

        /// <summary>
        /// Dropping the fraction of a second truncates. For example, 59999 ms becomes 59 and shows
        /// as "00:00:59".
        /// </summary>
        public string getDurationText()
        {
            return durationToString(duration / 1000);
        }

        public void setRecordingStartYear(int s_year)
        {
            this.recordingStartYear = s_year;
        }

        public void setRecordingStartMonth(int s_month)
        {
            this.recordingStartMonth = s_month;
        }

        public void setRecordingStartDay(int s_day)
        {
            this.recordingStartDay = s_day;
        }

        public int getRecordingStartYear()
        {
            return recordingStartYear;
        }

        public int getRecordingStartMonth()
        {
            return recordingStartMonth;
        }

        public int getRecordingStartDay()
        {
            return recordingStartDay;
        }

        /// <summary>
        /// Writes recordingStartTimeDate, not recordingStartTime, so the start and stop text are
        /// not affected.
        /// </summary>
        public void setRecordingStartTimeExact(long time)
        {
            this.recordingStartTimeDate = time;
        }

        public long getRecordingStartTimeExact()
        {
            return recordingStartTimeDate;
        }

        /// <summary>
        /// The flag is only stored here and no other method here reads it.
        /// </summary>
        public void setRecordRunning(bool value)
        {
            this.recordRunning = value;
        }

        public bool isRecordRunning()
        {
            return recordRunning;
        }

        /// <summary>
        /// The guid stays "" until this is called.
        /// </summary>
        public void setGuid(String _guid)
        {
            this.guid = _guid;
        }

        public String getGuid()
        {
            return this.guid;
        }
    }
}
