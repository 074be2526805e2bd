/*
 * Maps a requested presentation time to a file offset by scanning an index of time stamp and
 * offset entries.
 */
namespace Player.StreamHandler
{
    public class FileIndexProperty
    {
        public int PresentationTime;//time stamp
        public int PacketOffset;//file offset
        public int PacketNumber;//packet index
    }

    public class FileIndexTable
    {
        public FileIndexPropertyCollection FileIndexProperties;

        public FileIndexTable()
        {
            FileIndexProperties = new FileIndexPropertyCollection();
        }

        /// <summary>
        /// Assumes the entries ascend by PresentationTime. Returns the offset of the last entry
        /// whose time is not above randomTime, plus 392, and writes that entry's time back through
        /// randomTime. Example: with entries (1000, 5000), (2000, 9000) and (3000, 12000), a
        /// randomTime of 2500 returns 9392 and sets randomTime to 2000.
        /// </summary>
        public long getFileOffset(ref int randomTime)
        {
            long returnValue = 0;
            int resultTime = 0;
            
            for (int i = 0; i < FileIndexProperties.Count; i++)
            {
                if (i == 0)
                {
                    resultTime = FileIndexProperties[i].PresentationTime;
                    returnValue = FileIndexProperties[i].PacketOffset;
                    if (randomTime >= FileIndexProperties[i].PresentationTime)
                    {
                        continue;
                    }
                    else
                    {
                        // A time before the first entry, like an empty table, gives offset 392 and
                        // time 0.
                        returnValue = 0;
                        resultTime = 0;
                        break;
                    }
                }
                if (randomTime < FileIndexProperties[i].PresentationTime)
                {
                    break;
                }
                resultTime = FileIndexProperties[i].PresentationTime;
                returnValue = FileIndexProperties[i].PacketOffset;
            }

            returnValue = returnValue + 392;

            randomTime = resultTime;

            return returnValue;
        }
    }
}
