/*
 * Buffers bytes in a linear array between a read index and a write index, so the unread data is
 * the span from readIndex up to writeIndex. Writes append at the write index, and when the tail
 * lacks room, Compact first slides the unread bytes to the front. WriteExpanding also grows the
 * array if the tail is still too small after compacting. Reads copy from the read index and
 * advance it, and once the data is drained both indices reset to zero.
 */
using System;

namespace ColorPickerUi
{
    internal class RingBuffer
    {
        /// <summary>
        /// Bytes before readIndex are already consumed, and bytes from readIndex up to writeIndex
        /// are still unread.
        /// </summary>
        private int writeIndex;
        private int readIndex;
        private byte[] buffer;

        public RingBuffer(int capacity)
        {
            this.buffer = new byte[capacity];
        }

        public int Available
        {
            get
            {
                // Count of unread bytes; for example, after writing 10 and reading 4 this is 6.
                return (this.writeIndex - this.readIndex);
            }
        }

        public int Capacity
        {
            get
            {
                return this.buffer.Length;
            }
        }

        public void Write(byte[] data, int count)
        {
            int num = this.buffer.Length - this.writeIndex;
            if (num < count)
            {
                this.Compact();
            }
            int length = count;
            Array.Copy(data, 0, this.buffer, this.writeIndex, length);
            this.writeIndex += length;
        }

        public void WriteExpanding(byte[] data, int count)
        {
            int num = this.buffer.Length - this.writeIndex;
            if (num < count)
            {
                this.Compact();
            }
            // Recheck after compacting. With capacity 8, writeIndex 6, readIndex 2 and count 5,
            // compacting leaves writeIndex 4 and 4 free bytes, so the array grows to 9.
            num = this.buffer.Length - this.writeIndex;
            if (num < count)
            {
                Array.Resize<byte>(ref this.buffer, this.writeIndex + count);
            }
            int length = count;
            Array.Copy(data, 0, this.buffer, this.writeIndex, length);
            this.writeIndex += length;
        }

        public void Read(byte[] target, int count)
        {
            int num = this.writeIndex - this.readIndex;
            if (num > 0)
            {
                int num2;
                // Copies the smaller of the request and the unread count, so asking for more than
                // is buffered returns only what is there.
                if (count < num)
                {
                    num2 = count;
                }
                else
                {
                    num2 = num;
                }
                Array.Copy(this.buffer, this.readIndex, target, 0, num2);
                this.readIndex += num2;
                if (this.readIndex == this.writeIndex)
                {
                    // Once everything is consumed, both indices return to zero, so the next write
                    // starts at the front without a compaction.
                    this.readIndex = (this.writeIndex = 0);
                }
            }
        }

        /// <summary>
        /// Copies exactly as Read does but leaves readIndex unchanged, so the same bytes come back
        /// on the next Read.
        /// </summary>
        public void Peek(byte[] target, int count)
        {
            int num = this.writeIndex - this.readIndex;
            if (num > 0)
            {
                int num2;
                if (count < num)
                {
                    num2 = count;
                }
                else
                {
                    num2 = num;
                }
                Array.Copy(this.buffer, this.readIndex, target, 0, num2);
            }
        }

        public void Compact()
        {
            int num = this.writeIndex - this.readIndex;
            if (num > 0)
            {
                // Array.Copy handles the overlapping source and destination within the same array.
                Array.Copy(this.buffer, this.readIndex, this.buffer, 0, num);
                this.writeIndex -= this.readIndex;
                this.readIndex = 0;
            }
        }

        public void Reset()
        {
            // Clears the contents and the indices but keeps the current capacity, including any
            // growth from WriteExpanding.
            Array.Clear(this.buffer, 0, this.buffer.Length);
            this.readIndex = (this.writeIndex = 0);
        }

        public void ReadAvailable(byte[] target)
        {
            // Drains every unread byte, so target must be at least Available bytes long.
            this.Read(target, this.Available);
        }
    }
}
