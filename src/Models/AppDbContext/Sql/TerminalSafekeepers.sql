-- The devices' own API (api.svc/it) for lockers: "the locker" is the mon_stations row of the serial
-- number with the sk_safekeepers row of the same id (a vending is one too). Its readers' returns are
-- sk_returns (books sk_returns_bodies), its orders sk_orders and its keepings sk_storage_cells; the reads
-- go through the web's functions of Safekeepers.sql.

-- Registers a locker: the station (it_station_add) and its sk_safekeepers row, each only when missing;
-- new_id returns its id.
CREATE OR REPLACE FUNCTION public.it_safe_keeper_add(p_sn text, p_library_id uuid, p_station_type_id integer,
                                                     p_safe_keeper_type_id integer, p_name text, p_parent_id uuid,
                                                     p_cells_count integer, p_cells_shift integer, p_ip_address text,
                                                     p_controller_ip text, INOUT new_id uuid)
LANGUAGE plpgsql AS $$
BEGIN
    new_id := public.it_station_add(p_sn, p_library_id, p_station_type_id, p_name, new_id);
    INSERT INTO public.sk_safekeepers (id, date_created, cells_count, ip_address, is_deleted, safe_keeper_type_id,
                                       cell_shift, parent_id, controller_ip, is_new_keeper, storage_time)
    VALUES (new_id, now(), coalesce(p_cells_count, 0), p_ip_address, false, p_safe_keeper_type_id,
            coalesce(p_cells_shift, 0), p_parent_id, p_controller_ip, false, 0)
    ON CONFLICT (id) DO NOTHING;
END
$$;

-- p_operation 1 adds the locker, 2 changes the undeleted locker p_sn (a null value keeps the column)
-- and 0 marks it deleted; new_id returns its id, unchanged when nothing matched.
CREATE OR REPLACE FUNCTION public.it_safe_keeper_modify(p_operation integer, p_name text, p_cells_count integer,
                                                        p_cells_shift integer, p_sn text, p_ip_address text,
                                                        p_station_type_id integer, p_safe_keeper_type_id integer,
                                                        p_library_id uuid, INOUT new_id uuid)
LANGUAGE plpgsql AS $$
DECLARE
    v_id uuid := (SELECT k.id FROM public.mon_stations s JOIN public.sk_safekeepers k ON k.id = s.id AND NOT k.is_deleted
                  WHERE s.sn = p_sn);
BEGIN
    IF p_operation = 1 THEN
        new_id := public.it_safe_keeper_add(p_sn, p_library_id, p_station_type_id, p_safe_keeper_type_id, p_name, NULL,
                                            p_cells_count, p_cells_shift, p_ip_address, NULL, new_id);
    ELSIF p_operation = 2 AND v_id IS NOT NULL THEN
        UPDATE public.mon_stations
        SET name = coalesce(p_name, name), station_type_id = coalesce(p_station_type_id, station_type_id),
            library_id = coalesce(p_library_id, library_id)
        WHERE id = v_id;
        UPDATE public.sk_safekeepers
        SET cells_count = coalesce(p_cells_count, cells_count), cell_shift = coalesce(p_cells_shift, cell_shift),
            ip_address = coalesce(p_ip_address, ip_address),
            safe_keeper_type_id = coalesce(p_safe_keeper_type_id, safe_keeper_type_id)
        WHERE id = v_id;
        new_id := v_id;
    ELSIF p_operation = 0 AND v_id IS NOT NULL THEN
        UPDATE public.sk_safekeepers SET is_deleted = true WHERE id = v_id;
        new_id := v_id;
    END IF;
END
$$;

CREATE OR REPLACE FUNCTION public.it_safe_keeper_library_modify(p_sn text, p_library_id uuid)
RETURNS void
LANGUAGE sql AS $$
    SELECT public.web_station_modify(s.id, s.name, p_library_id, l.owner_id)
    FROM public.mon_stations s JOIN public.lib_libraries l ON l.id = s.library_id WHERE s.sn = p_sn;
$$;

-- The undeleted locker p_sn, or with p_childs the undeleted lockers (of its kind and owner) whose parent
-- it is.
CREATE OR REPLACE FUNCTION public.it_safe_keeper_get(p_sn text, p_childs boolean DEFAULT false)
RETURNS TABLE (id uuid, sn text, name text, library_id uuid, station_type_id integer, safe_keeper_type_id integer,
               safe_keeper_type_name text, cells_count integer, cell_shift integer, cells_state bigint,
               ip_address text, controller_ip text, parent_id uuid, is_new_keeper boolean, storage_time integer)
LANGUAGE sql STABLE AS $$
    SELECT w.id, w.sn, w.name, w.library_id, s.station_type_id, w.safe_keeper_type_id, w.safe_keeper_type_name,
           w.cells_count, w.cell_shift, w.cells_state, w.ip_address, w.controller_ip, w.parent_id, w.is_new_keeper,
           w.storage_time
    FROM public.mon_stations s
    JOIN public.lib_libraries l ON l.id = s.library_id
    CROSS JOIN LATERAL public.web_safe_keepers_get(NULL, l.owner_id, s.station_type_id) w
    WHERE s.sn = p_sn AND CASE WHEN p_childs THEN w.parent_id = s.id ELSE w.id = s.id END;
$$;

CREATE OR REPLACE FUNCTION public.it_safe_keeper_childs_get(p_sn text)
RETURNS TABLE (id uuid, sn text, name text, library_id uuid, station_type_id integer, safe_keeper_type_id integer,
               safe_keeper_type_name text, cells_count integer, cell_shift integer, cells_state bigint,
               ip_address text, controller_ip text, parent_id uuid, is_new_keeper boolean, storage_time integer)
LANGUAGE sql STABLE AS $$
    SELECT * FROM public.it_safe_keeper_get(p_sn, true);
$$;

-- How many undeleted lockers of its kind the library of locker p_sn has.
CREATE OR REPLACE FUNCTION public.it_safe_keepers_count_get(p_sn text)
RETURNS TABLE (count integer)
LANGUAGE sql STABLE AS $$
    SELECT count(w.id)::integer
    FROM public.mon_stations s
    JOIN public.lib_libraries l ON l.id = s.library_id
    CROSS JOIN LATERAL public.web_safe_keepers_get(s.library_id, l.owner_id, s.station_type_id) w
    WHERE s.sn = p_sn;
$$;

-- The locker's camera, with its recorder's address.
CREATE OR REPLACE FUNCTION public.it_safe_keeper_camera_get(p_sn text)
RETURNS TABLE (id integer, name text, channel_no integer, ip text, login text, password text, is_usb boolean,
               brightness integer, contrast integer, sharpness integer, device_ip text, device_port integer)
LANGUAGE sql STABLE AS $$
    SELECT f.id, f.name, f.channel_no, f.ip_address, f.login, f.password, c.is_usb, f.brightness, f.contrast,
           f.sharpness, f.device_ip, f.device_port
    FROM public.fd_safe_keeper_camera_full_info_get(p_sn) f
    JOIN public.fd_device_cameras c ON c.id = f.id;
$$;

-- The undeleted administrator cards bound to the locker.
CREATE OR REPLACE FUNCTION public.it_safe_keeper_masters_get(p_sn text)
RETURNS TABLE (id integer, rfid text, last_name text, first_name text, second_name text)
LANGUAGE sql STABLE AS $$
    SELECT m.id, m.rfid, m.last_name, m.first_name, m.second_name
    FROM public.mon_stations s
    JOIN public.sk_safekeepers_masters_rfids b ON b.safe_keeper_id = s.id
    JOIN public.sk_masters_rfids m ON m.id = b.master_rfid_id AND NOT m.is_deleted
    WHERE s.sn = p_sn
    ORDER BY m.id;
$$;

-- A reader event of a cell of the locker, at p_event_date (now when null).
CREATE OR REPLACE FUNCTION public.it_safe_keeper_history_add(p_cell_number integer, p_sn text, p_event_type_id integer,
                                                             p_reader_rfid text, p_reader_fio text,
                                                             p_event_date timestamp)
RETURNS void
LANGUAGE sql AS $$
    INSERT INTO public.sk_histories (date_created, cell_number, safe_keeper_id, event_type_id, reader_rfid, reader_fio)
    SELECT coalesce(p_event_date, now()), p_cell_number, k.id, p_event_type_id, p_reader_rfid, p_reader_fio
    FROM public.mon_stations s JOIN public.sk_safekeepers k ON k.id = s.id
    WHERE s.sn = p_sn;
$$;

-- An administrator event of the locker, written with the card's names, at p_event_date (now when null).
CREATE OR REPLACE FUNCTION public.it_safe_keeper_history_master_add(p_cell_number integer, p_sn text,
                                                                    p_event_type_id integer, p_master_rfid_id integer,
                                                                    p_event_date timestamp)
RETURNS void
LANGUAGE sql AS $$
    INSERT INTO public.sk_history_masters (date_created, cell_number, safe_keeper_id, event_type_id, master_rfid_id,
                                           master_rfid_fio)
    SELECT coalesce(p_event_date, now()), p_cell_number, k.id, p_event_type_id, m.id,
           nullif(concat_ws(' ', m.last_name, m.first_name, m.second_name), '')
    FROM public.mon_stations s
    JOIN public.sk_safekeepers k ON k.id = s.id
    JOIN public.sk_masters_rfids m ON m.id = p_master_rfid_id
    WHERE s.sn = p_sn;
$$;

-- The reader events of the locker's cell, newest first.
CREATE OR REPLACE FUNCTION public.it_safe_keeper_history_by_cell_number_get(p_sn text, p_cell_number integer)
RETURNS TABLE (id integer, date_created timestamp, cell_number integer, event_type_id integer, event_type_name text,
               reader_rfid text, reader_fio text)
LANGUAGE sql STABLE AS $$
    SELECT h.id, h.date_created, h.cell_number, h.event_type_id, e.name, h.reader_rfid, h.reader_fio
    FROM public.mon_stations s
    JOIN public.sk_histories h ON h.safe_keeper_id = s.id AND h.cell_number = p_cell_number
    LEFT JOIN public.sk_event_types e ON e.id = h.event_type_id
    WHERE s.sn = p_sn
    ORDER BY h.date_created DESC, h.id DESC;
$$;

-- Without p_return_id opens a return in a cell of the owner's locker: the patron is the owner's with that
-- RFID or ABIS code (added when missing), the administrator the owner's card of p_master_code. With
-- p_return_id closes that open return of the locker. new_id returns the return's id, unchanged when
-- nothing matched.
CREATE OR REPLACE FUNCTION public.it_safe_keeper_return_modify(p_sn text, p_return_id integer, p_cell_number integer,
                                                               p_patron_code text, p_patron_name text,
                                                               p_master_code text, p_owner_id uuid,
                                                               INOUT new_id integer)
LANGUAGE plpgsql AS $$
DECLARE
    v_id integer;
BEGIN
    IF p_return_id IS NULL THEN
        INSERT INTO public.sk_returns (station_id, date_created, cell_number, patron_id, master_id)
        SELECT s.id, now(), p_cell_number, public.it_reader_id_get(p_owner_id, p_patron_code, p_patron_name),
               (SELECT m.id FROM public.sk_masters_rfids m
                WHERE m.owner_id = p_owner_id AND m.rfid = p_master_code AND NOT m.is_deleted ORDER BY m.id LIMIT 1)
        FROM public.mon_stations s JOIN public.lib_libraries l ON l.id = s.library_id AND l.owner_id = p_owner_id
        WHERE s.sn = p_sn
        RETURNING id INTO v_id;
    ELSE
        UPDATE public.sk_returns r SET date_closed = now()
        FROM public.mon_stations s JOIN public.lib_libraries l ON l.id = s.library_id AND l.owner_id = p_owner_id
        WHERE s.sn = p_sn AND r.station_id = s.id AND r.id = p_return_id AND r.date_closed IS NULL
        RETURNING r.id INTO v_id;
    END IF;
    new_id := coalesce(v_id, new_id);
END
$$;

-- A book of the locker's return p_return_id; the book is added to the library (with its name) when
-- unknown, so the return's list names it.
CREATE OR REPLACE FUNCTION public.it_safe_keeper_return_body_add(p_sn text, p_book_code text, p_book_name text,
                                                                 p_return_id integer)
RETURNS void
LANGUAGE sql AS $$
    INSERT INTO public.sk_returns_bodies (book_id, return_id)
    SELECT p_book_code, r.id
    FROM public.sk_returns r
    JOIN public.mon_stations s ON s.id = r.station_id
    CROSS JOIN LATERAL public.it_book_id_get(s.library_id, p_book_code, p_book_name) b
    WHERE s.sn = p_sn AND r.id = p_return_id;
$$;

-- The locker's open returns with their patrons.
CREATE OR REPLACE FUNCTION public.it_safe_keeper_returns_get(p_sn text)
RETURNS TABLE (id integer, cell_number integer, date_created timestamp, patron_id integer, patron_code text,
               patron_name text, master_id integer)
LANGUAGE sql STABLE AS $$
    SELECT r.id, r.cell_number, r.date_created, r.patron_id, coalesce(p.rfid_code, p.abis_code), p.name, r.master_id
    FROM public.mon_stations s
    JOIN public.sk_returns r ON r.station_id = s.id AND r.date_closed IS NULL
    LEFT JOIN public.rdr_readers p ON p.id = r.patron_id
    WHERE s.sn = p_sn
    ORDER BY r.id;
$$;

-- The books of the locker's open returns, named from the library's books.
CREATE OR REPLACE FUNCTION public.it_safe_keeper_return_bodies_get(p_sn text)
RETURNS TABLE (id integer, return_id integer, cell_number integer, book_code text, book_name text)
LANGUAGE sql STABLE AS $$
    SELECT b.id, b.return_id, r.cell_number, b.book_id,
           (SELECT x.book_name FROM public.lib_books x
            WHERE x.library_id = s.library_id AND x.book_code = b.book_id ORDER BY x.id LIMIT 1)
    FROM public.it_safe_keeper_returns_get(p_sn) r
    JOIN public.sk_returns_bodies b ON b.return_id = r.id
    JOIN public.mon_stations s ON s.sn = p_sn
    ORDER BY b.id;
$$;

-- The locker's orders.
CREATE OR REPLACE FUNCTION public.it_orders_by_safe_keeper_get(p_sn text)
RETURNS TABLE (id integer, number text, date_created timestamp, cell_number integer, reader_rfid text,
               reader_fio text, state_id integer, state_name text)
LANGUAGE sql STABLE AS $$
    SELECT o.id, o.number, o.date_created, o.cell_number, o.reader_rfid, o.reader_fio, o.state_id, o.state_name
    FROM public.mon_stations s
    JOIN public.lib_libraries l ON l.id = s.library_id
    CROSS JOIN LATERAL public.web_safe_keepers_orders_get(s.library_id, l.owner_id, NULL, NULL, NULL, NULL, NULL,
                                                          NULL, NULL, NULL) o
    WHERE s.sn = p_sn AND o.safe_keeper_id = s.id;
$$;

-- The locker's orders for the reader's card.
CREATE OR REPLACE FUNCTION public.it_orders_by_rfid_code_get(p_sn text, p_rfid_code text)
RETURNS TABLE (id integer, number text, date_created timestamp, cell_number integer, reader_rfid text,
               reader_fio text, state_id integer, state_name text)
LANGUAGE sql STABLE AS $$
    SELECT * FROM public.it_orders_by_safe_keeper_get(p_sn) o WHERE o.reader_rfid = p_rfid_code;
$$;

-- The books of the locker's orders.
CREATE OR REPLACE FUNCTION public.it_orders_bodies_by_safe_keeper_get(p_sn text)
RETURNS TABLE (id integer, order_id integer, book_rfid text, book_info text, is_processed boolean,
               date_processed timestamp, is_verified boolean, date_verified timestamp)
LANGUAGE sql STABLE AS $$
    SELECT b.id, b.order_id, b.book_rfid, b.book_info, b.is_processed, b.date_processed, b.is_verified, b.date_verified
    FROM public.it_orders_by_safe_keeper_get(p_sn) o
    JOIN public.mon_stations s ON s.sn = p_sn
    JOIN public.lib_libraries l ON l.id = s.library_id
    CROSS JOIN LATERAL public.web_safe_keeper_order_body_get(o.id, l.owner_id) b;
$$;

-- Sets the state of an order of the locker.
CREATE OR REPLACE FUNCTION public.it_order_state_modify(p_order_id integer, p_sn text, p_state_id integer)
RETURNS void
LANGUAGE sql AS $$
    UPDATE public.sk_orders o SET state_id = p_state_id
    FROM public.mon_stations s
    WHERE s.sn = p_sn AND o.safe_keeper_id = s.id AND o.id = p_order_id;
$$;

CREATE OR REPLACE FUNCTION public.it_order_book_processed_set(p_book_rfid text, p_order_id integer)
RETURNS void
LANGUAGE sql AS $$
    SELECT public.web_safe_keeper_order_book_processed_set(p_book_rfid, p_order_id,
        (SELECT l.owner_id FROM public.sk_orders o JOIN public.mon_stations s ON s.id = o.safe_keeper_id
         JOIN public.lib_libraries l ON l.id = s.library_id WHERE o.id = p_order_id));
$$;

-- Marks the book of the order verified (the reader took it), with the date.
CREATE OR REPLACE FUNCTION public.it_order_book_verified_set(p_book_rfid text, p_order_id integer)
RETURNS void
LANGUAGE sql AS $$
    UPDATE public.sk_order_bodies SET is_verified = true, date_verified = now()
    WHERE order_id = p_order_id AND book_rfid = p_book_rfid;
$$;

-- A reader puts things into a cell of the locker at p_dateopen (now when null); new_id returns the
-- keeping, unchanged for an unknown locker.
CREATE OR REPLACE FUNCTION public.it_storage_put_things(p_sn text, p_cellno integer, p_readerrfid text,
                                                        p_readerfio text, p_dateopen timestamp, INOUT new_id integer)
LANGUAGE plpgsql AS $$
DECLARE
    v_id integer;
BEGIN
    INSERT INTO public.sk_storage_cells (reader_rfid, cell_no, safe_keeper_id, date_open, reader_fio)
    SELECT p_readerrfid, p_cellno, k.id, coalesce(p_dateopen, now()), p_readerfio
    FROM public.mon_stations s JOIN public.sk_safekeepers k ON k.id = s.id
    WHERE s.sn = p_sn
    RETURNING id INTO v_id;
    new_id := coalesce(v_id, new_id);
END
$$;

-- The reader takes the things of keeping p_recid out of the locker at p_dateclose (now when null).
CREATE OR REPLACE FUNCTION public.it_storage_pickup_things(p_sn text, p_recid integer, p_dateclose timestamp)
RETURNS void
LANGUAGE sql AS $$
    UPDATE public.sk_storage_cells c SET date_close = coalesce(p_dateclose, now())
    FROM public.mon_stations s
    WHERE s.sn = p_sn AND c.safe_keeper_id = s.id AND c.id = p_recid AND c.date_close IS NULL;
$$;

-- The open keepings of the undeleted lockers (of its kind) of the library of locker p_sn.
CREATE OR REPLACE FUNCTION public.it_storage_occupied_cells_by_library_get(p_sn text)
RETURNS TABLE (id integer, cell_no integer, reader_rfid text, reader_fio text, date_open timestamp,
               safe_keeper_id uuid, sn text, name text)
LANGUAGE sql STABLE AS $$
    SELECT i.storage_cell_id, i.cell_number, i.reader_rfid, i.reader_fio, i.date_open, w.id, w.sn, w.name
    FROM public.mon_stations s
    JOIN public.lib_libraries l ON l.id = s.library_id
    CROSS JOIN LATERAL public.web_safe_keepers_get(s.library_id, l.owner_id, s.station_type_id) w
    CROSS JOIN LATERAL public.web_safe_keeper_info_get(w.id, l.owner_id) i
    WHERE s.sn = p_sn AND i.storage_cell_id IS NOT NULL
    ORDER BY w.name, i.cell_number, i.storage_cell_id;
$$;

CREATE OR REPLACE FUNCTION public.it_storage_occupied_cells_get(p_sn text)
RETURNS TABLE (id integer, cell_no integer, reader_rfid text, reader_fio text, date_open timestamp)
LANGUAGE sql STABLE AS $$
    SELECT c.id, c.cell_no, c.reader_rfid, c.reader_fio, c.date_open
    FROM public.it_storage_occupied_cells_by_library_get(p_sn) c
    WHERE c.sn = p_sn;
$$;
