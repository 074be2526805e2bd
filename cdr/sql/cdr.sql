-- Call records read by the statistics reports (cdr, 011 statistics) and the call history
-- (011 tools/CmCallHistory.cs); database "CDR". Safe to run again.
SET client_min_messages = warning;
CREATE TABLE IF NOT EXISTS "T_Call_Info" (
    call_id             integer,
    call_type           integer,
    call_state          integer,
    call_datetime       timestamp,
    call_year           integer,
    call_month          integer,
    call_day            integer,
    call_duration       integer,
    call_state_cause    integer,
    node_ip             varchar(64),
    calling_loc_id      integer,
    called_loc_id       integer,
    calling_terminal_id integer,
    called_terminal_id  integer,
    calling_party_num   varchar(64),
    calling_ip          varchar(64),
    calling_party_user  varchar(128),
    called_party_num    varchar(64),
    called_ip           varchar(64),
    called_party_user   varchar(128),
    disconnect_time     timestamp
);
