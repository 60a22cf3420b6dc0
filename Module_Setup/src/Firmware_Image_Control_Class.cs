/*
 * Runs a command-and-reply mailbox exchange with a device over I2C through the eDriver memory read
 * and write calls, and shows the outcome on the linked form. cdb_commmand writes the payload
 * length, then the payload bytes if there are any, then the command code. It waits half a second
 * and then polls the reply byte until its status leaves the in-progress state, pushing each
 * decoded status to the form. cdb_read_payload reads two reply bytes and hands them to
 * get_image_running and get_image_message, which set the image LEDs and status text. Every method
 * that touches the device first refreshes i2c_addr and comm_frame from the global settings when
 * the matching flag is set.
 */
using System;
using System.Linq;
using System.Text;
using TWControl;
using eDriver_IO;

namespace Module_Setup
{
    class Firmware_Image_Control_Class : TWControl.TWControl
    {
        //Declare functions in High Level
        public Firmware_Image_Control_CDB FIC_form_highlevel;   

        /// <summary>
        /// 0xA0 is only the starting value: each device call replaces i2c_addr with I2C_Addr when
        /// bl_use_global_i2c_addr is true, and comm_frame with Comm_Frame when
        /// bl_use_global_comm_frame is true.
        /// </summary>
        public int i2c_addr = 0xA0;
        public int comm_frame = 0;
        //Declare address
        public int page_selection = 0x7F;                        

        /// <summary>
        /// The four mailbox addresses are consecutive: reply status at 0x7F80, command code at
        /// 0x7F81, payload length at 0x7F82, and payload bytes from 0x7F83 onward. Their high byte
        /// equals page_selection.
        /// </summary>
        public int response_code_addr = 0x7F80;                  
        public int command_code_addr = 0x7F81;                   
        public int payload_size_addr = 0x7F82;
        public int payload_addr = 0x7F83;

        //Declare flag
        public bool user_password_flag=false;    

        //set the user password, need to reset before other read and write
        public bool set_user_password()
        {
            // The password written is four zero bytes.
            byte[] bytearr_buffer = new byte[] { 0x00, 0x00, 0x00, 0x00 };
            if (bl_use_global_i2c_addr) i2c_addr = I2C_Addr;
            if (bl_use_global_comm_frame) comm_frame = Comm_Frame;
            int intaddr, intLen, intDatawidth, intMSB, intLSB, intIndice, intStatus;

            intaddr = 0x7B; //Register address high part
            intLen = 0x4;   //Length of bitfield in byte
            intDatawidth = 0x1;  //datawidth
            // Worked example: intLen 4 and width 1 give intMSB 31 and intLSB 32. The same formula
            // sizes every access in this class.
            intMSB = intLen * intDatawidth * 8 - 1;        //MSB total length-1
            intLSB = intMSB + 1;
            intIndice = 0x0;
            intStatus = Cls_edriver_mem_dll.Edriver_Mem_Write(i2c_addr, comm_frame, intaddr, intLen, intDatawidth, intMSB, intLSB, intIndice, bytearr_buffer, out ByteArr_Error, ByteArr_Error.Length);
            ErrorcodeControl("User password write:", intStatus, ByteArr_Error);
            // A negative driver status means the write failed. ErrorcodeControl has already
            // reported it by this point, so the method only records the result.
            if (intStatus < 0)
            {
                user_password_flag = false;
                return false;
            }
            user_password_flag = true;
            return true;
        }

        //Input the command code and the payload, output status code and response code
        public bool cdb_commmand(int command_code, int payload_size, byte[] pay_load, out int status_code, out int response_code, out string response_message)
        { 
            // The outputs are preset so that an early false return leaves status_code and
            // response_code at -1 and the message empty.
            status_code = -1;
            response_code = -1;
            response_message = "";
            if (bl_use_global_i2c_addr) i2c_addr = I2C_Addr;
            if (bl_use_global_comm_frame) comm_frame = Comm_Frame;
            // write payload size
            int intaddr = payload_size_addr;
            int intLen = 0x1;   //Length of bitfield in byte
            int intDatawidth = 0x1;  //datawidth
            int intMSB = intLen * intDatawidth * 8 - 1;        //MSB total length-1
            int intLSB = intMSB + 1;
            int intIndice = 0x0;
            byte[] p_data_byte = new byte[1];
            // BitConverter.GetBytes on an int returns four bytes in host byte order and replaces
            // the one-byte array. On a little-endian host, payload_size 16 gives {0x10,0,0,0}, and
            // intLen 1 requests a single byte of it.
            p_data_byte = BitConverter.GetBytes(payload_size);
            int intStatus = Cls_edriver_mem_dll.Edriver_Mem_Write(i2c_addr, comm_frame, intaddr, intLen, intDatawidth, intMSB, intLSB, intIndice, p_data_byte, out ByteArr_Error, ByteArr_Error.Length);
            ErrorcodeControl("Write Payload size data:", intStatus, ByteArr_Error);
            if (intStatus < 0)
            {
                return false;
            }

            // A zero length skips the payload write entirely. Otherwise intLen becomes
            // payload_size, so pay_load must hold at least that many bytes; for example, 8 bytes
            // give intMSB 63 and intLSB 64.
            if(payload_size != 0x0)
            {
                intaddr = payload_addr;
                intLen = payload_size;   
                intDatawidth = 0x1;  
                intMSB = intLen * intDatawidth * 8 - 1;        
                intLSB = intMSB + 1;
                intStatus = Cls_edriver_mem_dll.Edriver_Mem_Write(i2c_addr, comm_frame, intaddr, intLen, intDatawidth, intMSB, intLSB, intIndice, pay_load, out ByteArr_Error, ByteArr_Error.Length);
                ErrorcodeControl("Write payload data:", intStatus, ByteArr_Error);
                if (intStatus < 0)
                {
                    return false;
                }
            }


            //write command code
            intaddr = command_code_addr;
            // The command code is written after the length and payload, so both are already in
            // place when the command byte is set.
            intLen = 0x1;   //Length of bitfield in byte
            intDatawidth = 0x1;  //datawidth
            intMSB = intLen * intDatawidth * 8 - 1;        //MSB total length-1
            intLSB = intMSB + 1;
            p_data_byte = new byte[1];
            p_data_byte = BitConverter.GetBytes(command_code);
            intStatus = Cls_edriver_mem_dll.Edriver_Mem_Write(i2c_addr, comm_frame, intaddr, intLen, intDatawidth, intMSB, intLSB, intIndice, p_data_byte, out ByteArr_Error, ByteArr_Error.Length);
            ErrorcodeControl("Write Command Code Data:", intStatus, ByteArr_Error);
            if (intStatus < 0)
            {
                return false;
            }
            //wait the reply for 0.5s
            System.Threading.Thread.Sleep(500);

            // Starting at "initial" guarantees the loop body runs at least once.
            string status_name = "initial";
            byte[] buffer = new byte[2];
            int from_status_code_to_response_code = -1;
            int from_status_code_to_response_code_extracted = -1;
            int loop_count = 0;

            // Polls back to back with no delay between reads. The loop ends on idle, completed or
            // failed, and each of these returns true, including failed, so callers must check
            // status_code to tell success from failure.
            while(status_name == "cip" || status_name == "initial")
            {
                loop_count = loop_count + 1;
                // The limit allows at most 50 reads before the method gives up with an error box
                // and returns false.
                if(loop_count>50)
                {
                    FIC_form_highlevel.error_message_box("Command in CIP for more than 50 loops, aborted.");
                    return false;
                }

                // The read reuses intLen, intDatawidth, intMSB and intLSB from the command-code
                // write, so it asks for one byte into the two-byte buffer.
                intaddr = response_code_addr;
                intStatus = Cls_edriver_mem_dll.Edriver_Mem_Read(i2c_addr, comm_frame, intaddr, intLen, intDatawidth, intMSB, intLSB, intIndice, out buffer, buffer.Length, out ByteArr_Error, ByteArr_Error.Length);
                ErrorcodeControl("Read response code:", intStatus, ByteArr_Error);
                if (intStatus < 0)
                {
                    return false;
                }
                //Get the status code from the response code
                from_status_code_to_response_code = (buffer[0] & 0xC0) >> 6;
                // The top two bits of the reply byte give the status and the low five bits give
                // the detail code. For example, 0x83 gives status 2 (cip) and detail 3 (execution
                // in progress), and 0xC6 gives status 3 (failed) and detail 6 (password error).
                from_status_code_to_response_code_extracted = (buffer[0] & 0x1F);
                if(from_status_code_to_response_code == -1 || from_status_code_to_response_code_extracted == -1)
                {
                    FIC_form_highlevel.error_message_box("response code convert wrong!");
                    return false;
                }

                // The outputs are overwritten on every pass, so after the loop they hold the last
                // reply read.
                status_code = from_status_code_to_response_code;
                response_code = from_status_code_to_response_code_extracted;
                //Check the status code
                switch (from_status_code_to_response_code)
                {
                    // Idle stops the loop. Only detail 1 has its own message.
                    case 0:
                        status_name = "idle";
                        switch (from_status_code_to_response_code_extracted)
                        {
                            case 0:
                                response_message = "Reserved";
                                break;
                            case 1:
                                response_message = "Ready to accept host command";
                                break;
                            default:
                                response_message = "Reserved";
                                break;
                        }
                        break;
                    // Completed stops the loop. The message is "Reserved" whatever the low bits
                    // hold.
                    case 1:     
                        status_name = "completed";
                        response_message = "Reserved";
                        break;
                    // Only this status keeps the loop running.
                    case 2:
                        status_name = "cip";
                        switch (from_status_code_to_response_code_extracted)
                        {
                            case 0:
                                response_message = "Reserved";
                                break;
                            case 1:
                                response_message = "Command is captured but not processed";
                                break;
                            case 2:
                                response_message = "Command checking is in progress, Reply CRC is not valid";
                                break;
                            case 3:
                                response_message = "Command execution is in progress";
                                break;
                            default:
                                response_message = "Reserved";
                                break;
                        }
                        break;
                    // For failed: details 1 to 6 are specific checking errors, 7 to 14 are
                    // reserved, 15 is a generic execution error, and 16 to 31 fall to the default,
                    // a command-specific error.
                    case 3:
                        status_name = "failed";
                        switch (from_status_code_to_response_code_extracted)
                        {
                            case 0:
                                response_message = "Reserved";
                                break;
                            case 1:
                                response_message = "Data Length error, L > 123";
                                break;
                            case 2:
                                response_message = "Unknown command";
                                break;
                            case 3:
                                response_message = "Command checking error (no detail)";
                                break;
                            case 4:
                                response_message = "Command checking time out";
                                break;
                            case 5:
                                response_message = "CRC error";
                                break;
                            case 6:
                                response_message = "Password error";
                                break;
                            case 7:
                            case 8:
                            case 9:
                            case 10:
                            case 11:
                            case 12:
                            case 13:
                            case 14:
                                response_message = "Reserved for command checking error";
                                break;
                            case 15:
                                response_message = "Command execution error (no detail)";
                                break;
                            default:
                                response_message = "For individual command or task error";
                                break;
                        }
                        break;
                    default:
                        FIC_form_highlevel.error_message_box("Status code" + Convert.ToString(from_status_code_to_response_code) + "is wrong!");
                        return false;
                }
                //output the status in the rich text box
                FIC_form_highlevel.Richtextbox_text = "Status Code: 0x" + Convert.ToString(from_status_code_to_response_code,16) + "(" + status_name + "),\n Response Code: 0x" +
                                             Convert.ToString(from_status_code_to_response_code_extracted,16) + "(" + response_message + ")\n";
            }
            // Reached only after the last reply decoded as idle, completed or failed.
            return true;
        }   

        /// <summary>
        /// Reads two bytes starting at payload_addr. Byte 0 drives the run and commit LEDs, and
        /// byte 1 carries a two-bit status for each image.
        /// </summary>
        public void cdb_read_payload()
        {
            byte[] bytearr_payload_buffer = new byte[2];
            int intLen ;
            if (bl_use_global_i2c_addr) i2c_addr = I2C_Addr;
            if (bl_use_global_comm_frame) comm_frame = Comm_Frame; 

            intLen = 0x02;   //Number of bits to be read in byte
            int intaddr = payload_addr;
            int intDatawidth = 0x1;  
            int intMSB = intLen * 8 - 1;        
            int intLSB = intMSB + 1;
            int intIndice = 0x0;
            // With intLen 2, intMSB is 15 and intLSB is 16. The buffer length passed is intLen,
            // which matches the two-byte array.
            int intStatus = Cls_edriver_mem_dll.Edriver_Mem_Read(i2c_addr, comm_frame, intaddr, intLen, intDatawidth, intMSB, intLSB, intIndice, out bytearr_payload_buffer, intLen, out ByteArr_Error, ByteArr_Error.Length);
            ErrorcodeControl("Read payload:", intStatus, ByteArr_Error);
            // On a read failure the form is left unchanged.
            if (intStatus < 0)
            {
                return;
            }
            get_image_running(bytearr_payload_buffer[0]);
            // Image A comes from bits 5–4 and image B from bits 1–0. For example, byte 0x21 gives
            // A = 2 ("Image Present is Bad") and B = 1 ("Valid Image Present").
            int image_A = (bytearr_payload_buffer[1] & 0x30)>>4;
            int image_B = bytearr_payload_buffer[1] & 0x3;
            get_image_message("A", image_A);
            get_image_message("B", image_B);           
        }

        //return running image
        private void get_image_running(byte image_byte)
        {
            int running_image;
            // Only bit 6 is examined, so the value is 0 or 1. A byte of 0x40 lights image B's run
            // LED and grays image A's.
            running_image = (image_byte & 0x40) >> 6;
            switch (running_image)
            {
                case 0:
                    FIC_form_highlevel.LedA_run_Color = System.Drawing.Color.LightGreen;
                    FIC_form_highlevel.LedB_run_Color = System.Drawing.Color.LightGray;
                    break;
                case 1:
                    FIC_form_highlevel.LedA_run_Color = System.Drawing.Color.LightGray;
                    FIC_form_highlevel.LedB_run_Color = System.Drawing.Color.LightGreen;
                    break;
                default:
                    FIC_form_highlevel.error_message_box("Wroing Image status!");
                    FIC_form_highlevel.LedA_commit_Color = System.Drawing.Color.Red;
                    FIC_form_highlevel.LedB_commit_Color = System.Drawing.Color.Red;
                    return;
            }

            //Image committed flag
            int commit_image;
            // The commit choice copies running_image, so the commit LEDs always mirror the run
            // LEDs.
            commit_image = running_image ;
            switch (commit_image)
            {
                case 0:
                    FIC_form_highlevel.LedA_commit_Color = System.Drawing.Color.LightGreen;
                    FIC_form_highlevel.LedB_commit_Color = System.Drawing.Color.LightGray;
                    break;
                case 1:
                    FIC_form_highlevel.LedA_commit_Color = System.Drawing.Color.LightGray;
                    FIC_form_highlevel.LedB_commit_Color = System.Drawing.Color.LightGreen;
                    break;
                default:
                    FIC_form_highlevel.error_message_box("Wroing Image status!");
                    FIC_form_highlevel.LedA_commit_Color = System.Drawing.Color.Red;
                    FIC_form_highlevel.LedB_commit_Color = System.Drawing.Color.Red;
                    break;
            }
        }

        //return each image status
        private void get_image_message(string image, int message_byte)
        {
            string text_message;
            // Receives a two-bit field, so one of cases 0 to 3 applies.
            switch (message_byte)
            {
                case 0x00:
                    text_message = "No Image\n";
                    FIC_form_highlevel.Richtextbox_text = "Image" + image + " Status:No Image\n";
                    break;
                case 0x01:
                    text_message = "Valid Image Present\n";
                    FIC_form_highlevel.Richtextbox_text = "Image" + image + " Status:Valid Image Present\n";
                    break;
                case 0x02:
                    text_message = "Image Present is Bad\n";
                    FIC_form_highlevel.Richtextbox_text = "Image" + image + " Status:Image Present is Bad\n";
                    break;
                case 0x03:
                    text_message = "Reserved\n";
                    FIC_form_highlevel.Richtextbox_text = "Image" + image + " Status:Reserved\n";
                    break;
                default:
                    FIC_form_highlevel.error_message_box("Image"+image+"status wrong!\n");
                    return;
            }
            // Only "A" and "B" update a text box. Any other label writes only the rich text line.
            if (image == "A") FIC_form_highlevel.textbox_image_A = text_message;
            if (image == "B") FIC_form_highlevel.textbox_image_B = text_message;
        }

        /// <summary>
        /// Returns the form to a neutral state, with both image texts empty and all four LEDs gray.
        /// It does not access the device, so it can run after any failed exchange.
        /// </summary>
        public void communication_fail_state()
        {
            FIC_form_highlevel.textbox_image_A = "";
            FIC_form_highlevel.textbox_image_B = "";
            FIC_form_highlevel.LedA_commit_Color = System.Drawing.Color.LightGray;
            FIC_form_highlevel.LedB_commit_Color = System.Drawing.Color.LightGray;
            FIC_form_highlevel.LedA_run_Color = System.Drawing.Color.LightGray;
            FIC_form_highlevel.LedB_run_Color = System.Drawing.Color.LightGray;
            return;
        }
    }
}
